/*
 * Talks over HTTP to a hotword service behind a proxy, to check, delete, create and update one
 * hotword record whose id is kept in an INI setting. Each call reads the proxy address and the
 * stored hotword id from that store, builds a URL, sends the request through HttpHelper, and turns
 * the response into a return value or an exception. AddHotword writes the id the server returns
 * back into the same setting, so later checks, deletes and updates target that record.
 * UpdateHotword returns the server id but does not save it.
 */
using System.Collections.Generic;
using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CommonTools;
using MyLog.Log4;

namespace HotWordPrivder
{
    /// <summary>
    /// 热词上传服务
    /// </summary>
    public class ApiProvider
    {

        /// <summary>
        /// Created once when the class is first used and shared by every caller through Instance;
        /// the class holds no other state.
        /// </summary>
        private static ApiProvider instance = new ApiProvider();

        public static ApiProvider Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 确认热词是否存在
        /// </summary>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<bool> IsExistHotword()
        {
            string ipAndPort = IniRelations.getValueBySecKey(AllSections.proxy_t, AllKeys.t_ipAndPort);
            //获取服务器配置
            string hotwordId = IniRelations.getValueBySecKey(AllSections.hotwordSetting_g, AllKeys.g_hotwordId);

            //网页连接
            string url = "http://" + ipAndPort + "/proxy/api/v1/hotword/" + hotwordId;
            // GETs the record by the stored id. An empty id would give a URL ending in a slash.
            var response = await HttpHelper.GetHttpRequest(url);

            // NotFound is tested before the general error type, so a missing record gives false
            // instead of an exception.
            if (response.code == HttpStatusCode.NotFound) 
            {
                //该热词不存在
                return false;
            }
            else if (response.type == HttpResponse.Type.error)
            {
                // Any other error response is raised with the server message appended.
                throw new Exception("查询热词出错 " + response.message);
            }
            else
            {
                // Every non-error, non-404 response counts as the record existing.
                return true;
            }
        }

        /// <summary>
        /// 删除热词
        /// </summary>
        /// <returns></returns>
        public async System.Threading.Tasks.Task DeleteHotword()
        {
            string ipAndPort = IniRelations.getValueBySecKey(AllSections.proxy_t, AllKeys.t_ipAndPort);
            //获取服务器配置
            string hotwordId = IniRelations.getValueBySecKey(AllSections.hotwordSetting_g, AllKeys.g_hotwordId);

            //网页连接
            string url = "http://" + ipAndPort + "/proxy/api/v1/hotword/" + hotwordId;
            // DELETE targets the same id URL as IsExistHotword.
            var response = await HttpHelper.DeleteHttpRequest(url);

            // A record that is already gone is treated like a successful delete, so repeated
            // deletes do not throw.
            if (response.code == HttpStatusCode.NotFound)
            {
                //2 热词不存在
                return;
            }
            else if (response.type == HttpResponse.Type.error)
            {
                throw new Exception("删除热词出错 " + response.message);
            }
            else
            {
                //1 删除成功
            }
        }

        /// <summary>
        /// 添加热词
        /// </summary>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<string> AddHotword(List<string> hotwords)
        {
            string ipAndPort = IniRelations.getValueBySecKey(AllSections.proxy_t, AllKeys.t_ipAndPort);
            //获取服务器配置
            string hotwordId = IniRelations.getValueBySecKey(AllSections.hotwordSetting_g, AllKeys.g_hotwordId);

            //网页连接
            string url = "http://" + ipAndPort + "/proxy/api/v1/hotword";
            //主机名
            string hostName = System.Net.Dns.GetHostName();
            // The body carries the currently stored id, the machine host name as Name and a fixed
            // remark, so the server can tie the word list to this machine.
            HotwordEntity entity = new HotwordEntity(hotwordId, hotwords, hostName, "word插件设置");

            var response = await HttpHelper.PostHttpRequestJson(url, JsonConvert.SerializeObject(entity));
            // Only a success type counts; the response body is then parsed as a JSON object with
            // an "id" field.
            if (response.type == HttpResponse.Type.success)
            {
                //获取返回的id，并进行保存
                string id = JsonConvert.DeserializeObject<JObject>(response.message).Value<string>("id");
                //保存id
                IniRelations.writeValueBySecKey(AllSections.hotwordSetting_g, AllKeys.g_hotwordId, id);
                // The id was saved to the INI store just before this, so the next call reads it.
                return id;
            }
            else
            {
                throw new Exception("添加热词出错" + response.message);
            }
        }

        /// <summary>
        /// 更新热词
        /// </summary>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<string> UpdateHotword(List<string> hotwords)
        {
            string ipAndPort = IniRelations.getValueBySecKey(AllSections.proxy_t, AllKeys.t_ipAndPort);
            //获取服务器配置
            string hotwordId = IniRelations.getValueBySecKey(AllSections.hotwordSetting_g, AllKeys.g_hotwordId);

            //网页连接
            string url = "http://" + ipAndPort + "/proxy/api/v1/hotword";
            //主机名
            string hostName = System.Net.Dns.GetHostName();
            // Uses the same body shape as AddHotword; the id goes in the body because the PUT URL
            // has no id segment.
            HotwordEntity entity = new HotwordEntity(hotwordId, hotwords, hostName, "word插件设置");

            // PUTs to the collection URL, not the id URL used by GET and DELETE.
            var response = await HttpHelper.PutHttpRequestJson(url, JsonConvert.SerializeObject(entity));
            if (response.type == HttpResponse.Type.success)
            {
                //获取返回的id
                string id = JsonConvert.DeserializeObject<JObject>(response.message).Value<string>("id");
                // Unlike AddHotword, the returned id is not written back to the INI store.
                return id;
            }
            else
            {
                throw new Exception("添加热词出错" + response.message);
            }
        }


    }

    /// <summary>
    /// 热词的实体
    /// </summary>
    public class HotwordEntity
    {
        /// <summary>
        /// id
        /// </summary>
        public string Id { set; get; }

        /// <summary>
        /// 热词
        /// </summary>
        public List<string> Words { set; get; }

        /// <summary>
        /// 热词名
        /// </summary>
        public string Name { set; get; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { set; get; }

        public HotwordEntity()
        {
        }

        /// <summary>
        /// Chains to the three-argument constructor for the words, name and remark, then sets Id.
        /// </summary>
        public HotwordEntity(string id, List<string> words, string name, string remark) : this(words, name, remark)
        {
            this.Id = id;
        }

        public HotwordEntity(List<string> words, string name, string remark)
        {
            this.Words = words;
            this.Name = name;
            this.Remark = remark;
        }
    }
}
