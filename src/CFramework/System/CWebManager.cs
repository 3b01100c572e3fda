/*
 * Sends UnityWebRequests as coroutines on SupportBehavior.inst and hands the response text or
 * error string to callbacks. It also provides a TLS certificate validation callback. When
 * SupportBehavior.inst is null, SendWebRequest starts nothing and neither callback runs.
 */
using System;
using System.Collections;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

namespace CFramework
{
    public class WebManager : IWebManager
    {
        public WebManager()
        {
        }

        public void Init()
        {
        }

        public bool CanSkip() => true;


        /// <summary>
        /// Ready once SupportBehavior exists, since every request runs as a coroutine on it.
        /// </summary>
        public bool IsInited() => SupportBehavior.inst != null;

        public void Dispose()
        {
            if (SupportBehavior.inst != null)
            {
                SupportBehavior.inst.StopCoroutine("SendReq");
            }
        }

        public void SendWebRequest(string url, System.Action<string> cb, System.Action<string> errCb)
        {
            // The URL overload attaches a buffer download handler so the response text can be
            // read.
            UnityWebRequest req = new UnityWebRequest(url);
            req.downloadHandler = new DownloadHandlerBuffer();
            if (SupportBehavior.inst != null)
            {
                SupportBehavior.inst.StartCoroutine(SendReq(req, cb, errCb));
            }
        }

        public void SendWebRequest(UnityWebRequest req, System.Action<string> cb, System.Action<string> errCb)
        {
            if (SupportBehavior.inst != null)
            {
                SupportBehavior.inst.StartCoroutine(SendReq(req, cb, errCb));
            }
        }

        /// <summary>
        /// After the request finishes, an error string goes to errCb. Otherwise only a 2xx status
        /// passes the body text to cb, so any other status calls neither callback. The request is
        /// disposed after the callback returns.
        /// </summary>
        IEnumerator SendReq(UnityWebRequest req, System.Action<string> cb, System.Action<string> errCb)
        {
            yield return req.SendWebRequest();
            if (req.error != null)
            {
                errCb(req.error);
            }
            else
            {
                if (req.responseCode >= 200 && req.responseCode < 300)
                {
                    cb(req.downloadHandler.text);
                }
            }
            req.Dispose();
        }
        /// <summary>
        /// Fails on a name mismatch or a missing certificate, and passes when there are no errors.
        /// For other errors, each chain status other than RevocationStatusUnknown rebuilds the
        /// chain with online revocation checks over the entire chain and a one-minute timeout, and
        /// fails if that build fails.
        /// </summary>
        public bool RemoteCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            bool result = true;
            if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != 0)
            {
                return false;
            }
            if (sslPolicyErrors != SslPolicyErrors.None)
            {
                for (int index = 0; index < chain.ChainStatus.Length; ++index)
                {
                    if (chain.ChainStatus[index].Status != X509ChainStatusFlags.RevocationStatusUnknown)
                    {
                        chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                        chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                        chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                        chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                        if (!chain.Build((X509Certificate2)certificate))
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
            return result;
        }
    }
}
