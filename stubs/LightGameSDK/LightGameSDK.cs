// Stand-in for the ByteDance Ohayoo LightGame SDK (sign-in and anti-addiction service, not rebuilt): init succeeds, no sign-in happens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class PrivacyTime
    {
        public int year, month, day;

        public PrivacyTime(int year, int month, int day)
        {
            this.year = year;
            this.month = month;
            this.day = day;
        }
    }

    public sealed class LGOneKeyLoginConfig
    {
        public readonly Dictionary<string, string[]> settings = new Dictionary<string, string[]>();

        public LGOneKeyLoginConfig setCMSetting(string appId, string appKey) => With("CM", appId, appKey);
        public LGOneKeyLoginConfig setCUSetting(string appId, string appKey) => With("CU", appId, appKey);
        public LGOneKeyLoginConfig setCTSetting(string appId, string appKey) => With("CT", appId, appKey);

        private LGOneKeyLoginConfig With(string carrier, string appId, string appKey)
        {
            settings[carrier] = new[] { appId, appKey };
            return this;
        }
    }

    public sealed class LightGameConfig
    {
        public enum LoginMode
        {
            NORMAL
        }

        public string appId, appName, companyName, companyAddress, channel;
        public bool debug, enableFloatBall, showDefaultLogo, requestNickSystem;
        public PrivacyTime privacyStart, privacyUpdate;
        public LoginMode loginMode;
        public LGOneKeyLoginConfig oneKeyLogin;

        public sealed class Builder
        {
            private readonly LightGameConfig m_config = new LightGameConfig();

            public Builder AppID(string v) => With(c => c.appId = v);
            public Builder AppName(string v) => With(c => c.appName = v);
            public Builder AppCompanyName(string v) => With(c => c.companyName = v);
            public Builder AppCompanyRegisterAddress(string v) => With(c => c.companyAddress = v);
            public Builder AppPrivacyTime(PrivacyTime start, PrivacyTime update) => With(c => c.privacyStart = start).With(c => c.privacyUpdate = update);
            public Builder Channel(string v) => With(c => c.channel = v);
            public Builder Debug(bool v) => With(c => c.debug = v);
            public Builder LoginMode(LoginMode v) => With(c => c.loginMode = v);
            public Builder OneKeyLogin(LGOneKeyLoginConfig v) => With(c => c.oneKeyLogin = v);
            public Builder EnableFloatBall(bool v) => With(c => c.enableFloatBall = v);
            public Builder ShowDefaultLogo(bool v) => With(c => c.showDefaultLogo = v);
            public Builder RequestNickSystem(bool v) => With(c => c.requestNickSystem = v);
            public LightGameConfig Build() => m_config;

            private Builder With(Action<LightGameConfig> set)
            {
                set(m_config);
                return this;
            }
        }
    }

    public interface ILGSdkInitCallback
    {
        void OnInitSuccess();
    }

    public interface ILGAntiAddictionGlobalCallback
    {
    }

    public interface ILGPrivacyPolicyCallback
    {
    }

    public class LGSDKBaseResult
    {
        public int Errno;
        public string ErrMsg;
    }

    public sealed class LGAntiAddictionGlobalResult : LGSDKBaseResult
    {
        public const int CODE_ANTI_PRE_REMINDER = 1;
        public bool ExitApp;
        public int CanPlayTime;
    }

    public enum LGApiLoginType
    {
    }

    public sealed class LGUser
    {
        public string OpenID, NickName, Avatar, Mobile;
        public int LoginType;
        public bool IsLogin, isRealNameVerified, isAdult;
    }

    public class PushArriveCallbackEntity
    {
        public string from, title, text, imgUrl, openUrl, msgId;
    }

    public sealed class NotifyClickCallbackEntity : PushArriveCallbackEntity
    {
    }

    public sealed class LGPushService
    {
        public void Android_StartLaunchActivity()
        {
            Debug.Log("LightGameSDK: no launch activity on this platform");
        }
    }

    public static class LightGameSDK
    {
        public static LightGameConfig Config { get; private set; }

        /// <summary>
        /// In this stub, Init only stores the config and marks the SDK initialized on a later frame
        /// through UnityDispatcher, without contacting any service, so the registered init
        /// callbacks always get success. The real SDK hands the config to its native platform layer
        /// here.
        /// </summary>
        public static void Init(LightGameConfig config)
        {
            Config = config;
            UnityDispatcher.PostTask(LightGameSdkHelper.LightGameSDK.MarkInitialized);
        }
    }

    public sealed class LGSdkService
    {
        private readonly List<ILGSdkInitCallback> m_initCallbacks = new List<ILGSdkInitCallback>();
        private readonly LGPushService m_push = new LGPushService();
        private ILGAntiAddictionGlobalCallback m_antiAddiction;
        private ILGPrivacyPolicyCallback m_privacyPolicy;
        public bool IsInitialized { get; private set; }

        public void SetAntiAddictionGlobalCallback(ILGAntiAddictionGlobalCallback callback) => m_antiAddiction = callback;

        /// <summary>
        /// The body is empty, so this stub neither stores nor ever calls either callback, whereas
        /// the real SDK reports real-name verification results through them.
        /// </summary>
        public void SetGlobalRealNameAuthCallback(Action<bool, bool> onSuccess, Action<int, string> onFail)
        {
        }

        public void SetPrivacyPolicyCallback(ILGPrivacyPolicyCallback callback) => m_privacyPolicy = callback;

        public void AddSdkInitCallback(ILGSdkInitCallback callback)
        {
            if (IsInitialized)
            {
                callback.OnInitSuccess();
                return;
            }
            m_initCallbacks.Add(callback);
        }

        public LGPushService GetPushService()
        {
            return m_push;
        }

        internal void MarkInitialized()
        {
            IsInitialized = true;
            ILGSdkInitCallback[] callbacks = m_initCallbacks.ToArray();
            m_initCallbacks.Clear();
            foreach (ILGSdkInitCallback callback in callbacks)
            {
                callback.OnInitSuccess();
            }
        }
    }

    public static class LightGameSdkHelper
    {
        public static readonly LGSdkService LightGameSDK = new LGSdkService();
    }

    public static class Log
    {
        public static void D(string message)
        {
            Debug.Log(message);
        }

        public static void E(string message)
        {
            Debug.LogError(message);
        }
    }

    public sealed class ToastManager
    {
        public static readonly ToastManager Instance = new ToastManager();

        public void ShowToast(string message)
        {
            Debug.Log("Toast: " + message);
        }
    }

    public static class LiteDataUtil
    {
        public static string OpenId { get; private set; }

        public static void SetOpenId(string openId)
        {
            OpenId = openId;
        }
    }

    public static class LoginFunctionScript
    {
        public static void pollingCustomerSystemRedNumberSample()
        {
            Debug.Log("LightGameSDK: customer service is not available (no sign-in)");
        }
    }

    public class UnityDispatcher : MonoBehaviour
    {
        private static readonly Queue<Action> s_tasks = new Queue<Action>();
        private static UnityDispatcher s_instance;

        public static void PostTask(Action task)
        {
            lock (s_tasks)
            {
                s_tasks.Enqueue(task);
            }
            if (s_instance == null)
            {
                GameObject go = new GameObject("[UnityDispatcher]");
                DontDestroyOnLoad(go);
                s_instance = go.AddComponent<UnityDispatcher>();
            }
        }

        private void Update()
        {
            while (true)
            {
                Action task;
                lock (s_tasks)
                {
                    if (s_tasks.Count == 0)
                    {
                        return;
                    }
                    task = s_tasks.Dequeue();
                }
                task();
            }
        }
    }
}
