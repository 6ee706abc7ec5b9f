/*
 * Waits two seconds, reads the current level from GameData, records a matching text file name,
 * then loads the scene for that level; loadJson downloads a file and saves its bytes under that
 * name in persistent storage.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class JSON : MonoBehaviour
{
    public string carName;
    public int level;
    string mLevelName;
    
    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(2);
        level = GameData.currentLevel;
        // loadJson uses this name for its output file, so Start must reach this line before
        // loadJson writes.
        mLevelName = "Level" + level.ToString() + ".txt";
        // For level 3, this loads the scene "Level3".
        Application.LoadLevel("Level" + level.ToString());
    }
    IEnumerator loadJson(string filepath)
    {
        WWW www = new WWW(filepath);
        yield return www;
        byte[] datas = www.bytes;
        Debug.Log(filepath);
        // For level 3, the bytes go to persistentDataPath/Level3.txt.
        File.WriteAllBytes(Application.persistentDataPath + "/" + mLevelName, datas);
    }
    // Update is called once per frame
    void Update()
    {

    }
    void OnGUI()
    {
    }
}
