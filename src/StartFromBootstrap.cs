/*
 * Makes Play Mode start from the bootstrap scene; InitializeOnLoad runs this static constructor
 * whenever the editor loads or recompiles scripts.
 */
using UnityEditor;
using UnityEditor.SceneManagement;
using UnityEngine;

[InitializeOnLoad]
public class StartFromBootstrap
{
    static StartFromBootstrap()
    {
        string bootstrapScenePath = "Assets/Infrastructure/Bootstrap.unity";
        SceneAsset scene = AssetDatabase.LoadAssetAtPath<SceneAsset>(bootstrapScenePath);

        if (scene != null)
        {
            EditorSceneManager.playModeStartScene = scene;
        }
        else
        {
            // If the asset is missing, only this error is logged and no start scene is assigned.
            Debug.LogError($"Could not find scene at {bootstrapScenePath}");
        }
    }
}
