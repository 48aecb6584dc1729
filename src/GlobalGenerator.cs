/*
 * Bootstraps the Lua game: the first instance becomes the static singleton, checks whether
 * extracted script files are present, and ends by creating a persistent GameManager object. If the
 * main Lua file or the forceUnpack marker file is missing, a coroutine copies data.zip from
 * streaming assets into the data path and hands it to SC_API.UnpackFiles along with callback.
 * callback deletes the file it is given, writes the marker and then calls InitGameMangager. If
 * both files are present, InitGameMangager runs at once. A later launch finds the marker and skips
 * extraction.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using SLua;

public class GlobalGenerator : MonoBehaviour
{
    public bool DebugMode = false;
    public string mainLua = "game";
    public string forceUnpack = "forceUnpack";
    /// <summary>
    /// Set by the first instance to run Awake; any later instance sees it non-null and does
    /// nothing.
    /// </summary>
    public static GlobalGenerator onlyone;
    void Awake()
    {
        if (onlyone != null)
            return;
        onlyone = this;
        InitAsstes();
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
    }

    void InitAsstes()
    {
        // This overrides the Inspector value, so the marker check below always applies.
        DebugMode = false;
        API.usingDebug = DebugMode;
        SC_LuaDefine.mainLua = mainLua;
        forceUnpack = sc.GetForceUnpack();

        string mainfilepath = SC_LuaDefine.getLuaPath(mainLua);
        string forceUnpackfilepath = SC_LuaDefine.getLuaPath(forceUnpack);
        if (!File.Exists(mainfilepath))     // 判断res.zip是不是解压出来
        {
            StartCoroutine(loadStreamingAssets());
        }
        else if (!File.Exists(forceUnpackfilepath) && DebugMode == false)  // 判断forceUnpack.byte是不是存在
        {
            StartCoroutine(loadStreamingAssets());
        }
        else
        {
            InitGameMangager();
        }
    }

    #region load and unzip lua data file
    IEnumerator loadStreamingAssets()
    {
        string sorucefilename = "data.zip";

        string datapath = Util.GetDataPath();
        string filename = datapath + sorucefilename;
        string log = string.Empty;
        // The whole data path is wiped first, so no earlier extracted files survive into the new
        // extraction.
        if (Directory.Exists(datapath))
            Directory.Delete(datapath, true);
        Directory.CreateDirectory(datapath);
        Debug.Log(filename);

        byte[] bytes = null;
        // This URL reads the file from the platform's streaming assets folder.
        string sourcepath = Application.streamingAssetsPath + "/" + sorucefilename;
        if (!sourcepath.Contains("://"))
            sourcepath = "file://" + sourcepath;
        Debug.Log("文件路径为：" + sourcepath);
        log += "asset path is: " + sourcepath;
        WWW www = new WWW(sourcepath);
        yield return www;
        // On failure the coroutine stops here, so nothing is extracted and GameManager is not
        // created on this path.
        if (www.error != null)
        {
            Debug.Log("Warning errow: loadStreamingAssets");
            yield break;
        }
        bytes = www.bytes;
        Debug.Log("字节长度为：" + bytes.Length);
        if (bytes != null)
        {
            // OpenOrCreate does not truncate, but the folder was just recreated, so the file
            // starts empty.
            using (FileStream fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Write))
            {
                fs.Write(bytes, 0, bytes.Length);
                log = "Copy res form streaminAssets to persistentDataPath: " + filename;
                Debug.Log(log);
                fs.Close();
            }

        }
        if (File.Exists(filename))
        {
            SC_API.UnpackFiles(filename, datapath, Progress, callback);
        }
        yield return new WaitForEndOfFrame();
    }

    void Progress(string filename, long downloaded, long downloadLength)
    {
    }

    void callback(string filename)
    {
        Debug.LogError("filename==>"+filename);

        // StartCoroutine runs DeleteFile up to its first yield, so the delete happens now, while
        // InitGameMangager runs a frame later, after the marker below is written.
        StartCoroutine(DeleteFile(filename));
        string forceUnpackfilepath = SC_LuaDefine.getLuaPath(forceUnpack);
        // Only the marker file's existence is checked by InitAsstes, not its bytes.
        byte[] bufferforce = new byte[10];
        string forcedir = Path.GetDirectoryName(forceUnpackfilepath);
        if (!Directory.Exists(forcedir))
        {
            Directory.CreateDirectory(forcedir);
        }
        using (FileStream fs = new FileStream(forceUnpackfilepath, FileMode.OpenOrCreate, FileAccess.Write))
        {
            fs.Write(bufferforce, 0, bufferforce.Length);
            fs.Close();
        }
    }

    IEnumerator DeleteFile(string filename)
    {
        File.Delete(filename);
        yield return new WaitForEndOfFrame();
        InitGameMangager();
        yield return new WaitForEndOfFrame();
        string log = string.Format("{0} created!  ", "res");
        Debug.Log(log);
    }
    public void InitGameMangager()
    {
        string gameObj = "GameManager";
        Debug.Log("InitGameMangager-->"+gameObj);
        GameObject ingameMgr = GameObject.Find(gameObj);
        // Finding the object by name first keeps a second GameManager from being created if one
        // already exists.
        if (ingameMgr == null)
        {
            GameObject gameMgr = sc.LoadPrefab(gameObj);
            ingameMgr = GameObject.Instantiate(gameMgr);
            // Renaming removes the "(Clone)" suffix that Instantiate adds, so later Find calls
            // with this name succeed.
            ingameMgr.name = gameObj;
            // The Lua game lives for the whole run, as this bootstrap does.
            DontDestroyOnLoad(ingameMgr);
        }
    }

    #endregion
}
