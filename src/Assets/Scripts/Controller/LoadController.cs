/*
 * Runs the startup screen. It either jumps straight into a test game stage or connects to the
 * server with the game info message. After that it bumps a persisted launch counter.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadController : MonoBehaviour
{
    void Start()
    {
        startConnectSV();

        Preference.getInstance();
        // numAppear counts launches up to 5 and then stays at 5, and the data is saved on every
        // launch.
        if (Preference.getInstance().dataGame.numAppear < 5)
            Preference.getInstance().dataGame.numAppear++;
        Preference.getInstance().saveData();
    }

    void Update()
    {
    }

    void getDomain()
    {
        string url = "http://wapi.example:2994/api/info";
        WWW www;
        Hashtable headers = new Hashtable();
        headers.Add("Content-Type", "application/json");
        WWWForm form = new WWWForm();
        form.AddField("version", Res.version_code);
        form.AddField("build", 40);
        www = new WWW(url, form);
        StartCoroutine(_getDomain(www));
    }

    /// <summary>
    /// Yields until the request finishes, then logs either the error or the response body.
    /// </summary>
    IEnumerator _getDomain(WWW data)
    {
        yield return data;
        if (data.error != null)
        {
            Debug.Log("There was an error sending request: " + data.error);
        }
        else
        {
            Debug.Log("WWW Request: " + data.text);
        }
    }

    void startConnectSV()
    {
        // A test value other than -1 skips the server connection and opens the mapped game stage
        // directly.
        if (CONST_TEST.TEST_RUN_INGAME != -1)
        {
            //vào game
            GameController.Instance().screenManager.OpenStage(GameIDMap.Get(CONST_TEST.TEST_RUN_INGAME).stateGame);
        }
        else
        {
            NetworkUtil.GI().connect(SendData.getMessageInfoGame(40, Res.versionToInt(Res.version)));
        }
    }
}
