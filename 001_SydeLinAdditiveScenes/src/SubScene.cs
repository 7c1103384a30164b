using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SydeLin.AdditiveScenes
{
[ExecuteInEditMode] // so we properly set up the prefab
public class SubScene : MonoBehaviour
{
    // Selects what happens when you change scenes in the editor.
    public enum EditorLoadSettings
    {
        LoadManually,
        LoadAutomatically
    }

    // Selects what method Unity should use on this subscene at runtime.
    public enum RuntimeLoadSettings
    {
        /// <summary>
        /// The subscene is baked into the current scene and is not loaded separately at runtime.
        /// </summary>
        BakeIntoScene,

        /// <summary>
        /// Loads the subscene additively at runtime, immediately.
        /// </summary>
        LoadLevelAdditive,

        /// <summary>
        /// Loads the subscene additively and asynchronously at runtime.
        /// Falls back to 'LoadLevelAdditive' when asynchronous loading is not available.
        /// </summary>
        LoadLevelAdditiveAsync,

        /// <summary>
        /// The subscene is not loaded at runtime.
        /// </summary>
        DontLoad
    }

    // (editor only) The asset id of the scene file.
    [SerializeField] private string _sceneAssetGuid;

    // (editor only) If the scene should automatically load when changing scenes in the editor
    [SerializeField] private EditorLoadSettings _editorLoadSettings;

    [SerializeField] private Color _editorColor;

    // (always) The method Unity should use to load the additive scene data when the level is run.
    [SerializeField] private RuntimeLoadSettings _runtimeLoadSettings;

    [SerializeField, HideInInspector] private string _loadLevelAdditiveSceneName;

    [SerializeField] private bool _editorImplicitlyBakedDueToPIE;


    /// <summary>
    /// Runs for every instance Unity constructs, in edit mode as well. Serialized fields are not
    /// yet restored at this point, so handlers should not read the settings.
    /// </summary>
    private SubScene() : base()
    {
        // The check avoids a NullReferenceException when nothing is subscribed; Reset and
        // OnDestroy follow the same rule.
        if (SubSceneConstructor != null)
            SubSceneConstructor(this);
    }

    /// <summary>
    /// An event when a SubScene is created.
    /// </summary>
    public static event Action<SubScene> SubSceneConstructor;

    /// <summary>
    /// An event when a SubScene is destroyed.
    /// </summary>
    public static event Action<SubScene> SubSceneOnDestroy;

    /// <summary>
    /// An event when a SubScene is reset in the component menu.
    /// </summary>
    public static event Action<SubScene> SubSceneReset;


    /// <summary>
    /// Applies the default settings when the component is reset.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    private void Reset()
    {
        _editorLoadSettings = EditorLoadSettings.LoadAutomatically;
        // A freshly reset component is baked rather than loaded at runtime.
        _runtimeLoadSettings = RuntimeLoadSettings.BakeIntoScene;

        _editorColor = Color.clear;
        if (SubSceneReset != null)
            SubSceneReset(this);
    }

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    [Conditional("UNITY_EDITOR")]
    private void OnDestroy()
    {
        if (SubSceneOnDestroy != null)
            SubSceneOnDestroy(this);
    }


    private void Awake()
    {
        // ExecuteInEditMode also calls Awake in the editor, so loading is limited to play mode.
        if (!Application.isPlaying)
            return;

        StartCoroutine(ConditionalLoadLevelAdditive());
    }

    // Loads the subscene additively into the current scene.
    // Returns false if no scene name is set.
    public bool LoadAdditive(bool bAsync)
    {
        // With no scene name, nothing is loaded and false is returned; the caller must handle
        // that.
        if (string.IsNullOrEmpty(_loadLevelAdditiveSceneName))
        {
            Debug.LogError("SubScene '" + name + "' set to load additively but no scene filename was found.  Double-check the SubScene settings.", this);
            return false;
        }

        // Without a Pro license, an async request still loads, but synchronously. It logs an error
        // and still returns true.
        if (bAsync && !Application.HasProLicense())
        {
            bAsync = false;
            Debug.LogError("SubScene '" + name + "' requested asynchronous load but Application does not have a Unity Pro license.", this);
        }

        if (bAsync)
        {
            Application.LoadLevelAdditiveAsync(_loadLevelAdditiveSceneName);
        }
        else
        {
            Application.LoadLevelAdditive(_loadLevelAdditiveSceneName);
        }

        return true;
    }

    private IEnumerator ConditionalLoadLevelAdditive()
    {
        // this has to be deferred until after the Awake() function of all parent scene objects.
        yield return new WaitForEndOfFrame();

        // BakeIntoScene and DontLoad both end here without loading anything at runtime.
        bool bIsAdditive = _runtimeLoadSettings == RuntimeLoadSettings.LoadLevelAdditiveAsync ||
                                _runtimeLoadSettings == RuntimeLoadSettings.LoadLevelAdditive;

        if (!bIsAdditive)
            yield break;

        // The result is not checked, so a missing scene name only shows up as the logged error.
        LoadAdditive(_runtimeLoadSettings == RuntimeLoadSettings.LoadLevelAdditiveAsync);
    }
}
}
