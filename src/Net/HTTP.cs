/*
 * Singleton that posts JSON to url. Send wraps the RPC and request in an envelope with "rpc" and
 * "msgs" keys, serializes it with LitJson and runs SendData as a coroutine. SendData posts with
 * timeOut seconds. A network error returns a new T with only error set; a 200 reply has its "msgs"
 * field mapped to T. Other status codes reach no callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

namespace Net
{
    public class HTTP : MonoSingleton<HTTP>
    {
        /// <summary>
        /// 连接地址
        /// </summary>
        public string url = "https://api.example/Test/";
        /// <summary>
        /// 超时时间
        /// </summary>
        public int timeOut = 5;
        [Header("跳过按钮延时多少秒出来--秒")]
        public int delayed = 3;

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="data">json数据</param>
        /// <param name="callback">返回callback</param>
        /// <returns></returns>
        public IEnumerator SendData<T>(string data, Action<T> callback = null) where T : ResponseData, new()
        {   
            Debug.Log(data);
            using (UnityWebRequest request = new UnityWebRequest(url, "POST"))
            {
                request.timeout = timeOut;

                byte[] postBytes = Encoding.Default.GetBytes(data);
                request.uploadHandler = new UploadHandlerRaw(postBytes);
                request.downloadHandler = new DownloadHandlerBuffer();

                request.SetRequestHeader("Content-Type", "application/json");
                yield return request.SendWebRequest();

                if (request.isNetworkError)
                {
                    if (callback != null)
                    {
                        callback(new T()
                        {
                            error = request.error,
                        });
                    }
                }
                else
                {
                    if (request.responseCode == 200 && callback != null)
                    {
                        Debug.Log(request.downloadHandler.text);
                        JsonData jsonData = JsonMapper.ToObject(request.downloadHandler.text);
                        // The reply body must be a JSON object with a "msgs" field.
                        callback(JsonMapper.ToObject<T>(jsonData["msgs"].ToJson()));
                    }
                }
            }
        }

        public void Send<T>(RPC rpc,RequestData requestData, Action<T> callback = null) where T : ResponseData, new()
        {
            Dictionary<string, System.Object> tempDic = new Dictionary<string, System.Object>()
            {
                {"rpc",rpc },
                {"msgs",requestData },
            };

            StartCoroutine(SendData(JsonMapper.ToJson(tempDic), callback));
        }
    }
}
