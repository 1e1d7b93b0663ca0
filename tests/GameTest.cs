using System;
using System.IO;
using Example;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Each test starts from a fresh engine, fresh saved data and the start's scenes.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        GDEDataManager.Init(AppContext.BaseDirectory + "gde_data.json");
        TimeManager.scale = 1;
        SDKManager.Instance().pays = false;
        Scenes.Register();
    }

    /// <summary>Runs the start's commands and returns what they printed.</summary>
    protected static string Run(params string[] commands)
    {
        var output = new StringWriter();
        foreach (var command in commands) Commands.Run(command, output);
        return output.ToString();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }
}
