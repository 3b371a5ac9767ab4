/*
 * Signs the device in to the Kii cloud backend, then reads or writes a single integer value in the
 * current user's buckets. Login sends the device's unique identifier to the "login" server-code
 * entry and passes the returned token to LoginWithToken. When that succeeds, it marks the shared
 * instance as logged in, requests the server time and raises OnLogin. SetBucket and GetBucket use
 * the current user that this sign-in sets up. When a login or bucket call fails, it retries by
 * calling the same method again, and all of them share one retry counter that any success resets.
 */
using UnityEngine;
using KiiCorp.Cloud.Storage;
using JsonOrg;
using System;

/// <summary>
/// Empty attribute whose constructor ignores its Type argument, so it only marks a method and
/// carries no data.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}

public class InfoManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static InfoManager instance;

    public bool Logined =false;
    public Action OnLogin;

    /// <summary>
    /// Retry budget shared by Login, LoginWithToken, SetBucket and GetBucket. The post-decrement
    /// test lets it reach -1: starting at 3, the checks see 3, 2, 1 and 0 and pass, then -1 fails.
    /// So one failing call chain makes five attempts before the counter goes back to 3.
    /// </summary>
    int retry = 3;
    /// <summary>
    /// Attempt budget for the server-time request, decremented on each failure and never reset.
    /// Failures leave 2, 1, then 0, so at most three requests are made.
    /// </summary>
    int retryTime = 3;
   
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Login()
    {
        //添加登录方法-Kii Login登录方式(匿名帐户登录->根据UDID校验)
        string deviceId = SystemInfo.deviceUniqueIdentifier;
        Debug.Log(deviceId);
        //定义调用server cod名称，即：login.js。生成KiiServerCodeEntry对象，
        KiiServerCodeEntry entry = Kii.ServerCodeEntry("login");
        //传参数时需要定义JsonObject对象
        JsonObject param = new JsonObject();
        param.Put("deviceId", deviceId);
        //生成参数对象KiiServerCodeEntryArgument并传入JsonObject。
        KiiServerCodeEntryArgument args = KiiServerCodeEntryArgument.NewArgument(param);
        //调用execute方法并传入参数KiiServerCodeEntryArgument，然后会执行callback内的方法。
        entry.Execute(args, delegate(KiiServerCodeEntry retEntry, KiiServerCodeEntryArgument args2, KiiServerCodeExecResult result, Exception e)
        {

            //在该方法的最后一个参数传入e即KiiCloudStorageException对象，如果有错误则不为null
            if (e != null)
            {
                Debug.Log(e.StackTrace);
                Debug.Log("登录失败" + e.Message);
                if (retry-- > -1)
                {
                    Login();
                }
                else
                {
                    retry = 3;
                    return;
                }
                return;
            }
            //如果e为null,则KiiServerCodeExecResult的returnedValue的getString方法会返回server code script中的returnedValue.
            String token = result.ReturnedValue.GetString("returnedValue");
            // Resetting the shared budget here gives the token step its own full set of retries.
            retry = 3;
            LoginWithToken(token);
        });
    }

    public void LoginWithToken(string token)
    {
        //通过匿名登录流程获取到token,再利用Kii SDK通过如下方式进行登录
        KiiUser.LoginWithToken(token, delegate(KiiUser user, Exception e) {
            if (e != null)
            {
                Debug.Log("授权登陆失败" + e.Message);
                if (retry-- > -1)
                {
                    LoginWithToken(token);
                }
                else
                {
                    retry = 3;
                    return;
                }
                return;
            }
            // Sets the flag on the static instance, which may not be this component if several
            // exist.
            instance.Logined = true;
            // The server time is requested without waiting, so OnLogin fires before that request
            // finishes.
            GetCurrentTime(GetCurrentTimeCallback);
            retry = 3;
            if (OnLogin != null)
            {
                OnLogin();
            }
        });
    }

    //上传数据到云端
    public void SetBucket(string bucketName, int value)
    {
        KiiBucket bucket = KiiUser.CurrentUser.Bucket(bucketName);
        // A query with no conditions, used to fetch the bucket's objects so the first one can be
        // overwritten.
        bucket.Query(new KiiQuery(), delegate(KiiQueryResult<KiiObject> result, Exception e)
        {
            if (e != null)
            {
                Debug.Log("查询失败" + e.Message);
                if (retry-- > -1)
                {
                    SetBucket(bucketName, value);
                }
                else
                {
                    retry = 3;
                    return;
                }
                return;
            }
            // Only the first object is overwritten; an empty bucket gets a new one.
            KiiObject obj = result.Count > 0 ? result[0] : bucket.NewKiiObject();
            obj["value"] = value;
            obj.Save(true, delegate(KiiObject updateObj, Exception e2)
            {
                if (e2 != null)
                {
                    Debug.Log("修改失败" + e2.Message);
                    if (retry-- > -1)
                    {
                        // A failed save restarts the whole method, including the query, not just
                        // the save.
                        SetBucket(bucketName, value);
                    }
                    else
                    {
                        retry = 3;
                        return;
                    }
                    return;
                }
                retry = 3;
                Debug.Log("修改成功:" + value);
            });
        });
    }

    //获取数据
    public void GetBucket(string bucketName, Action<int> callback)
    {
        // The callback gets a value only on success, 0 for an empty bucket. After retries run out
        // it is never called.
        int val = 0;
        KiiBucket bucket = KiiUser.CurrentUser.Bucket(bucketName);
        bucket.Query(new KiiQuery(), delegate(KiiQueryResult<KiiObject> result, Exception e)
        {
            if (e != null)
            {
                Debug.Log("查询失败" + e.Message);
                if (retry-- > -1)
                {
                    GetBucket(bucketName, callback);
                }
                else
                {
                    retry = 3;
                    return;
                }
                return;
            }
            if (result.Count > 0)
            {
                KiiObject obj = result[0];
                val = obj.GetInt("value");
            }
            retry = 3;
            Debug.Log("获取的数值" + val);
            if (callback != null)
            {
                callback.Invoke(val);
            }
        });
    }

    /// <summary>
    /// 获取服务器时间
    /// </summary>
    public static void GetCurrentTime(Action<long, Exception> callback)
    {
        if(Debug.isDebugBuild) Debug.Log("获取服务器当前时间(GetCurrentTime)");
        //执行server code（getCurrentTime.js），也可以传参数，不过需要自己添加JsonObject。併接受返回值
        KiiServerCodeEntry entry = Kii.ServerCodeEntry("getCurrentTime");
        entry.Execute(null, delegate(KiiServerCodeEntry retEntry, KiiServerCodeEntryArgument args, KiiServerCodeExecResult result, Exception e)
        {
            if (e != null)
            {
                Debug.Log(e.Message);
                if (callback != null)
                {
                    // On failure the time is reported as 0 together with the exception.
                    callback(0, e);
                }
                return;
            }
            callback(result.ReturnedValue.GetLong("returnedValue"),null); 
        });
    }

    void GetCurrentTimeCallback(long time, Exception e)
    {
        if (e != null)
        {
            Debug.Log("获取服务端时间失败！");
            Debug.Log(e.Message);
            Debug.Log(e.StackTrace);
            retryTime--;
            if (retryTime > 0)
            {
                GetCurrentTime(GetCurrentTimeCallback);
            }
        }
        else
        {
            // Only a successful reply records the start time and marks the network as connected;
            // failures never clear these values.
            GameData.startTime = Utils.ToDateTime(time);
            GameData.isNetConnected = true;
        }
    }
}
