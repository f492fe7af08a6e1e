/*
 * 替身：Windows kernel32 的 _lopen 和 CloseHandle，供 Mono 下的 AI_Doc 检查文件是否被占用。
 * 由 src/HotWordPrivder.csproj 用 gcc 编译为 libkernel32.so；App.config 的 dllmap 指向它。
 */
#include <fcntl.h>
#include <stdint.h>
#include <unistd.h>

/* 以读写方式打开文件，返回句柄，失败返回 -1（HFILE_ERROR） */
intptr_t _lopen(const char *path, int mode)
{
    (void)mode;
    return open(path, O_RDWR);
}

int CloseHandle(intptr_t handle)
{
    return close((int)handle) == 0;
}
