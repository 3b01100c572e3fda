/*
 * Configures and starts the LightGameSDK. Init fills a LightGameConfig builder with app identity,
 * channel, login mode and one-key login settings, turns off the float ball, default logo and
 * nickname requests, builds and initializes, and then registers callbacks for anti-addiction,
 * real-name verification, privacy consent and init completion. The nested sealed classes implement
 * those callback interfaces and mostly log and toast what they receive. The private push and login
 * handlers turn their data into log and toast messages, and a successful login also stores the
 * OpenID.
 */
using UnityEngine;
using ByteDance.Union;
using UnityEngine.UI;

public class OhayooSDK : MonoBehaviour
{
    public void Init()
    {
        Debug.Log("Init Light Game SDK");
        // All settings go onto this builder; Build is called only when LightGameSDK.Init is called
        // below.
        LightGameConfig.Builder builder = new LightGameConfig.Builder();
        //初始化SDK
        string mSettingInfo = "YOUR_APP_SETTING_INFO";
        builder.AppID(mSettingInfo);
        builder.AppName("idletownhall");
        builder.AppCompanyName("Calbeto");
        builder.AppPrivacyTime(new PrivacyTime(2021,1,1), new PrivacyTime(2021,1,2));
        builder.AppCompanyRegisterAddress("示例市示例区");

        string channel = "jrtt";
        // Channel and Debug are chained calls on the same builder; Debug(true) turns on the SDK's
        // debug mode.
        builder.Channel(channel).Debug(true);
        builder.LoginMode(LightGameConfig.LoginMode.NORMAL);
        // One-key login gets one app ID and key pair for each of the three setting methods.
        builder.OneKeyLogin(
            new LGOneKeyLoginConfig()
            .setCMSetting("YOUR_CM_APP_ID", "YOUR_CM_APP_KEY")
            .setCUSetting("YOUR_CU_APP_ID", "YOUR_CU_APP_KEY")
            .setCTSetting("YOUR_CT_APP_ID", "YOUR_CT_APP_KEY")
        );
        builder.EnableFloatBall(false);
        builder.ShowDefaultLogo(false);
        builder.RequestNickSystem(false);

        // The global callbacks below are registered after Init has been called.
        LightGameSDK.Init(builder.Build());
        ByteDance.Union.LightGameSdkHelper.LightGameSDK.SetAntiAddictionGlobalCallback(new LGAntiAddiGlobalCallback());
        // The first lambda receives the validity and adult flags; the second receives an error
        // code and message. Both only write to the log.
        ByteDance.Union.LightGameSdkHelper.LightGameSDK.SetGlobalRealNameAuthCallback((isRealNameValid, isAdult) =>
        {
            Log.D("RealNameAuthResult -- isRealNameValid = " + isRealNameValid + "--isAdult = " + isAdult);
        }, (code, message) =>
        {
            Log.E("RealNameAuthResult -- onFail code : " + code + "--message = " + message);
        });

        ByteDance.Union.LightGameSdkHelper.LightGameSDK.SetPrivacyPolicyCallback(new LGPrivacyPolicyCallback());
        ByteDance.Union.LightGameSdkHelper.LightGameSDK.AddSdkInitCallback(new SdkInitCallback());
    }


    private sealed class LGAntiAddiGlobalCallback : ILGAntiAddictionGlobalCallback
    {
        public void onTriggerAntiAddiction(LGAntiAddictionGlobalResult result)
        {
            // Joins the exit-app flag, error number and error message into one text, which is
            // logged and shown as a toast.
            string toastMsg = ("TriggerAntiAddiction 是否关闭应用：" + result.ExitApp) +
                              "-- errno : " + result.Errno +
                              "-- errorMsg : " + result.ErrMsg;
            Log.D(toastMsg);
            ToastManager.Instance.ShowToast(toastMsg);
            // For the pre-reminder code, the remaining play time from CanPlayTime is also logged.
            if (LGAntiAddictionGlobalResult.CODE_ANTI_PRE_REMINDER == result.Errno)
            {
                Log.D("TriggerAntiAddiction 前置提醒：游戏时常还剩" + result.CanPlayTime + "min");
            }
        }
    }

    private void NotificationClickCallback(NotifyClickCallbackEntity obj)
    {
        string showinfo = "LG_Push-onNotificationClick : from = " + obj.from + "--title = " + obj.title +
                          "--text = " + obj.text + "--imgUrl = " + obj.imgUrl + "--uri = " + obj.openUrl
                          + " --msgId = " + obj.msgId;

        Log.D(showinfo);
        ToastManager.Instance.ShowToast(showinfo);
        // After the toast, asks the push service to start the launch activity on Android.
        ByteDance.Union.LightGameSdkHelper.LightGameSDK.GetPushService().Android_StartLaunchActivity();
    }

        private void PushMessageArriveCallback(PushArriveCallbackEntity obj)
    {

        string showinfo = "LG_Push-PushMessageArriveCallback : from = " + obj.from + "--title = " + obj.title +
                          "--text = " + obj.text + "--imgUrl = " + obj.imgUrl + "--openUrl = " + obj.openUrl + "--msgId = " + obj.msgId;

        Log.D(showinfo);

        ToastManager.Instance.ShowToast(showinfo);
    }


    private void LoginSuccessCallback(LGUser user, LGApiLoginType apiLoginType)
    {
        // Stores the OpenID before polling and before building the log text.
        LiteDataUtil.SetOpenId(user.OpenID);
        LoginFunctionScript.pollingCustomerSystemRedNumberSample();
        // Builds one comma-separated summary of the user fields and the login type for the log and
        // the toast.
        string showinfo = "demo_login onSuc:" + user.NickName + "," + "***" + "," + user.OpenID + "," + user.Avatar + "," + user.Mobile + "," + user.LoginType + "," + user.IsLogin + "," + user.isRealNameVerified + "," + user.isAdult + "," + "apiLoginType = " + apiLoginType;
        Log.D(showinfo);
        ToastManager.Instance.ShowToast(showinfo);
    }

    private void LoginFailCallback(LGSDKBaseResult baseResult, LGApiLoginType apiLoginType)
    {
        // Shows the error number, error message and login type.
        string showinfo = "demo_login OnFail:{" + baseResult.Errno + "} | errorMsg:{" + baseResult.ErrMsg + "-- apiLoginType = " + apiLoginType + "}";
        Log.D(showinfo);
        ToastManager.Instance.ShowToast(showinfo);
    }

    private sealed class LGPrivacyPolicyCallback : ILGPrivacyPolicyCallback
    {
        public string[] onUserAgree()
        {
            // The toast goes through UnityDispatcher.PostTask instead of being shown directly.
            UnityDispatcher.PostTask(() =>
            {
                ToastManager.Instance.ShowToast("onUserAgree");
            });
            Debug.Log("onUserAgree");
            // The returned list names Android permissions, which are handed back to the SDK as
            // this callback's result.
            return new string[]{
                    "android.permission.READ_PHONE_STATE",
                    "android.permission.WRITE_EXTERNAL_STORAGE",
                    "android.permission.READ_EXTERNAL_STORAGE" ,
                    "android.permission.ACCESS_COARSE_LOCATION",
                    "android.permission.ACCESS_FINE_LOCATION"
                    };
        }
    }

    private sealed class SdkInitCallback : ILGSdkInitCallback
    {
        public void OnInitSuccess()
        {
            ToastManager.Instance.ShowToast("LightGameSdk init success");
            Debug.Log("LightGameSdk init success");
        }

        public void OniOSSdkInitSuccess(string deviceID, string installID, string ssID, string userUniqueID)
        {
            ToastManager.Instance.ShowToast("iOS LightGameSdk init success");
            Debug.Log("iOS LightGameSdk init success");
            // The iOS callback also logs the device, install, session and user IDs it receives.
            Debug.Log("deviceID : " + deviceID + " installID : " + installID + " ssID : " + ssID + " userUniqueID : " + userUniqueID);
        }
    }
}
