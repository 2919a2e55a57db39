/*
 * Sends GET requests to a server and reports each request's outcome as an integer status through a
 * callback. Get builds the headers and refuses session-bound requests with 401 when no session is
 * held. Otherwise it hands the WWW request to the WaitForRequest coroutine, which reads the status
 * from the STATUS-CODE response header. A transport error, a missing header or a value that won't
 * parse reaches the callback as -1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CBackendHelper : MonoBehaviour
{
    public string _ServerUrl;
    public bool _LogResponse;
    public bool _LogGet;

    private string session;

    public delegate void OnRequestCompleted(int status);

    public void Get(string url, OnRequestCompleted onCompleted, bool sessionLess = false)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Accept", "application/bson");
        headers.Add("Sec-Token", "<<Your sec token>>");

        if (!sessionLess)
        {
            // Fails before any network call, but still invokes the callback with 401, so callers
            // can handle it like a server rejection.
            if (session == null)
            {
                Debug.LogError("Session is null! " + url);                
                if (onCompleted != null)
                    onCompleted(401);
                return;
            }
            headers.Add("Iconic-Session", session);    
        }                

        if (_LogGet)
            Debug.Log(string.Format("GET /{0}", url));

        WWW www = new WWW(_ServerUrl + "/" + url, null, headers);
        StartCoroutine(WaitForRequest(www, onCompleted));
    }

    public IEnumerator WaitForRequest(WWW www, OnRequestCompleted onCompleted)
    {
        using (www)
        {
            // Suspends the coroutine until the request finishes; the using block disposes the WWW
            // afterwards, whichever branch ran.
            yield return www;
            if (www.error == null)
            {
                string statusString;
                int status;
                if (!www.responseHeaders.TryGetValue("STATUS-CODE", out statusString))
                {
                    Debug.LogError("Status Code not returned");
                    status = -1;
                }
                else if (!int.TryParse(statusString, out status))
                {
                    Debug.LogError("Status Code returned in incorrect format: " + statusString);
                    status = -1;
                }

                if (onCompleted != null)
                    onCompleted(status);
            }
            else
            {
                Debug.LogError(string.Format("WWW Error:\n{0}URL:{1}", www.error, www.url));
                if (onCompleted != null)
                    onCompleted(-1);
            }
        }
    }

    public void StoreEmail(string email, OnRequestCompleted onCompleted)
    {
        // Passes sessionLess as true so this works when no session is held; a null email is sent
        // as an empty parameter.
        Get(string.Format("storeEmail?email={0}", WWW.EscapeURL(email ?? string.Empty)), onCompleted, true);
    }
}
