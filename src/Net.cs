/*
 * Posts form data to a URL in a coroutine and reports only success or failure through two
 * callbacks. The component creates itself the first time it is used.
 */
using UnityEngine;
using System.Collections;
using System;

public class Net : MonoBehaviour {
    static Net _instance = null;
    public static Net Instance {
        get {
            // Searches the scene on every access and creates a "net" object only when none exists.
            // The cached field is overwritten each time.
            _instance = FindObjectOfType<Net>();
            if (_instance == null) {
                GameObject go = new GameObject("net");
                _instance = go.AddComponent<Net>();
            }
            return _instance;
        }
    }

    public void HttpRequest(string uri, Hashtable pms, Action onSuccess, Action onErr) {
        StartCoroutine(Send(uri, pms, onSuccess, onErr));
    }

    IEnumerator Send(string uri, Hashtable pms, Action onSuccess, Action onErr) {

        WWWForm wwwForm = new WWWForm();
        foreach (string key in pms.Keys) {
            wwwForm.AddField(key, pms[key].ToString());
        }

        WWW www = new WWW(uri, wwwForm);

        yield return www;

        // Success only means there was no transport error. The response body is never read.
        if (string.IsNullOrEmpty(www.error)) {
            if (onSuccess != null) {
                onSuccess();
            }
        }
        else {
            if (onErr != null) {
                onErr();
            }
        }
    }
}
