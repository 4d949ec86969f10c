/*
 * Maps the SCENE enum to string-table keys, labels, descriptions and icons, and switches scenes
 * through several Enter methods. Each Enter method stores the target in static fields, clears the
 * network client's handlers and resets the global event system, in that order, before asking
 * HoldemUtility to load. The Enter variants differ only in which table string they load when the
 * target is LOBBY_HOLDEM. The Resolve methods read Unity's active scene rather than the cached
 * fields, so their result can differ from CurrentScene when a scene was loaded some other way.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using App.Resources;

public class SceneLoader : MonoBehaviour
{
    /// <summary>
    /// Both cached fields are written only by the Enter methods. Until one runs they hold null and
    /// the enum's default value.
    /// </summary>
    private static string currentSceneName;
    private static SCENE currentScene;

    /// <summary>
    /// Compares the active scene's name with GetSceneKey for each SCENE, in the order LOAD, INTRO,
    /// LOBBY_HOLDEM, TABLE, NINETEEN, BACCARAT, BRALAVIK. The first match wins. For example, a name
    /// equal to GetSceneKey(SCENE.TABLE) returns TABLE. A name matching no key is logged as an
    /// error and treated as LOAD, so callers cannot tell that fallback from a real LOAD scene.
    /// </summary>
    public static SCENE ResolveActiveScene()
    {
        string sceneName = SceneManager.GetActiveScene().name;
        if (sceneName == GetSceneKey(SCENE.LOAD))
        {
            return SCENE.LOAD;
        }
        else if (sceneName == GetSceneKey(SCENE.INTRO))
        {
            return SCENE.INTRO;
        }
        else if (sceneName == GetSceneKey(SCENE.LOBBY_HOLDEM))
        {
            return SCENE.LOBBY_HOLDEM;
        }
        else if (sceneName == GetSceneKey(SCENE.TABLE))
        {
            return SCENE.TABLE;
        }
        else if (sceneName == GetSceneKey(SCENE.NINETEEN))
        {
            return SCENE.NINETEEN;
        }
        else if (sceneName == GetSceneKey(SCENE.BACCARAT))
        {
            return SCENE.BACCARAT;
        }
        else if (sceneName == GetSceneKey(SCENE.BRALAVIK))
        {
            return SCENE.BRALAVIK;
        }
        else
        {
            Debug.LogError(StringTable.GetString200() + sceneName);
            return SCENE.LOAD;
        }
    }

    /// <summary>
    /// Returns the last target passed to an Enter method, not the scene Unity reports as active.
    /// </summary>
    public static SCENE CurrentScene
    {
        get
        {
            return currentScene;
        }
    }

    /// <summary>
    /// Always GetSceneKey of CurrentScene. For LOBBY_HOLDEM it need not equal the name the Enter
    /// method actually loaded.
    /// </summary>
    public static string CurrentSceneName
    {
        get
        {
            return currentSceneName;
        }
    }

    /// <summary>
    /// For LOBBY_HOLDEM it loads its own table string instead of CurrentSceneName. Every other
    /// target loads its GetSceneKey value.
    /// </summary>
    public static void EnterScene(SCENE nextSceneEnum)
    {
        currentScene = nextSceneEnum;
        currentSceneName = GetSceneKey(nextSceneEnum);
        TALRAREL.Network.NetworkClient.sa.ClearHandlers();
        GlobalEventSystem.Instance.Reset();
        if (nextSceneEnum == SCENE.LOBBY_HOLDEM)
            HoldemUtility.LoadSceneByName(StringTable.GetString202());
        else
            HoldemUtility.LoadSceneByName(currentSceneName);
    }

    /// <summary>
    /// Same steps as EnterScene. Only the table string loaded for LOBBY_HOLDEM differs.
    /// </summary>
    public static void EnterSceneAlternate(SCENE nextSceneEnum)
    {
        currentScene = nextSceneEnum;
        currentSceneName = GetSceneKey(nextSceneEnum);
        TALRAREL.Network.NetworkClient.sa.ClearHandlers();
        GlobalEventSystem.Instance.Reset();
        if (nextSceneEnum == SCENE.LOBBY_HOLDEM)
            HoldemUtility.LoadSceneByName(StringTable.GetString203());
        else
            HoldemUtility.LoadSceneByName(currentSceneName);
    }

    /// <summary>
    /// Same steps as EnterScene. Only the LOBBY_HOLDEM load string differs, so pick the variant by
    /// the lobby scene it should open.
    /// </summary>
    public static void EnterSceneDefault(SCENE nextSceneEnum)
    {
        currentScene = nextSceneEnum;
        currentSceneName = GetSceneKey(nextSceneEnum);
        TALRAREL.Network.NetworkClient.sa.ClearHandlers();
        GlobalEventSystem.Instance.Reset();
        if (nextSceneEnum == SCENE.LOBBY_HOLDEM)
            HoldemUtility.LoadSceneByName(StringTable.GetString205());
        else
            HoldemUtility.LoadSceneByName(currentSceneName);
    }

    /// <summary>
    /// Same lookup order and LOAD fallback as ResolveActiveScene. Only the table string prefixed to
    /// the error log differs.
    /// </summary>
    public static SCENE ResolveActiveSceneQuiet()
    {
        string sceneName = SceneManager.GetActiveScene().name;
        if (sceneName == GetSceneKey(SCENE.LOAD))
        {
            return SCENE.LOAD;
        }
        else if (sceneName == GetSceneKey(SCENE.INTRO))
        {
            return SCENE.INTRO;
        }
        else if (sceneName == GetSceneKey(SCENE.LOBBY_HOLDEM))
        {
            return SCENE.LOBBY_HOLDEM;
        }
        else if (sceneName == GetSceneKey(SCENE.TABLE))
        {
            return SCENE.TABLE;
        }
        else if (sceneName == GetSceneKey(SCENE.NINETEEN))
        {
            return SCENE.NINETEEN;
        }
        else if (sceneName == GetSceneKey(SCENE.BACCARAT))
        {
            return SCENE.BACCARAT;
        }
        else if (sceneName == GetSceneKey(SCENE.BRALAVIK))
        {
            return SCENE.BRALAVIK;
        }
        else
        {
            Debug.LogError(StringTable.GetString206() + sceneName);
            return SCENE.LOAD;
        }
    }

    /// <summary>
    /// Despite its name, it performs the same reset steps as the other Enter methods. Only its
    /// LOBBY_HOLDEM load string differs.
    /// </summary>
    public static void EnterSceneWithReset(SCENE nextSceneEnum)
    {
        currentScene = nextSceneEnum;
        currentSceneName = GetSceneKey(nextSceneEnum);
        TALRAREL.Network.NetworkClient.sa.ClearHandlers();
        GlobalEventSystem.Instance.Reset();
        if (nextSceneEnum == SCENE.LOBBY_HOLDEM)
            HoldemUtility.LoadSceneByName(StringTable.GetString207());
        else
            HoldemUtility.LoadSceneByName(currentSceneName);
    }

    /// <summary>
    /// Same steps as EnterScene. Nothing here fades; only its LOBBY_HOLDEM load string differs.
    /// </summary>
    public static void EnterSceneWithFade(SCENE nextSceneEnum)
    {
        currentScene = nextSceneEnum;
        currentSceneName = GetSceneKey(nextSceneEnum);
        TALRAREL.Network.NetworkClient.sa.ClearHandlers();
        GlobalEventSystem.Instance.Reset();
        if (nextSceneEnum == SCENE.LOBBY_HOLDEM)
            HoldemUtility.LoadSceneByName(StringTable.GetString208());
        else
            HoldemUtility.LoadSceneByName(currentSceneName);
    }

    /// <summary>
    /// Starts from a default table string, so a SCENE value without a case below returns that
    /// default instead of throwing.
    /// </summary>
    public static string GetSceneLabel(SCENE scene)
    {
        string sceneName = StringTable.GetString209();
        switch (scene)
        {
            case SCENE.LOAD:
                sceneName = StringTable.GetString210(); break;
            case SCENE.INTRO:
                sceneName = StringTable.GetString211(); break;
            case SCENE.LOBBY_HOLDEM:
                sceneName = StringTable.GetString212(); break;
            case SCENE.TABLE:
                sceneName = StringTable.GetString213(); break;
            case SCENE.NINETEEN:
                sceneName = StringTable.GetString214(); break;
            case SCENE.BACCARAT:
                sceneName = StringTable.GetString215(); break;
            case SCENE.BRALAVIK:
                sceneName = StringTable.GetString216(); break;
        }

        return sceneName;
    }

    /// <summary>
    /// Same shape as GetSceneLabel, with its own default and per-scene table strings.
    /// </summary>
    public static string GetSceneDescription(SCENE scene)
    {
        string sceneName = StringTable.GetString218();
        switch (scene)
        {
            case SCENE.LOAD:
                sceneName = StringTable.GetString219(); break;
            case SCENE.INTRO:
                sceneName = StringTable.GetString220(); break;
            case SCENE.LOBBY_HOLDEM:
                sceneName = StringTable.GetString221(); break;
            case SCENE.TABLE:
                sceneName = StringTable.GetString222(); break;
            case SCENE.NINETEEN:
                sceneName = StringTable.GetString223(); break;
            case SCENE.BACCARAT:
                sceneName = StringTable.GetString224(); break;
            case SCENE.BRALAVIK:
                sceneName = StringTable.GetString225(); break;
        }

        return sceneName;
    }

    /// <summary>
    /// Same shape as GetSceneLabel. A scene with no case keeps the default string.
    /// </summary>
    public static string GetSceneIcon(SCENE scene)
    {
        string sceneName = StringTable.GetString226();
        switch (scene)
        {
            case SCENE.LOAD:
                sceneName = StringTable.GetString227(); break;
            case SCENE.INTRO:
                sceneName = StringTable.GetString228(); break;
            case SCENE.LOBBY_HOLDEM:
                sceneName = StringTable.GetString229(); break;
            case SCENE.TABLE:
                sceneName = StringTable.GetString230(); break;
            case SCENE.NINETEEN:
                sceneName = StringTable.GetString231(); break;
            case SCENE.BACCARAT:
                sceneName = StringTable.GetString232(); break;
            case SCENE.BRALAVIK:
                sceneName = StringTable.GetString233(); break;
        }

        return sceneName;
    }

    /// <summary>
    /// This key serves both as the name the Resolve methods match against and as the name the Enter
    /// methods load, so changing one entry affects both. A value with no case gets the default
    /// string.
    /// </summary>
    public static string GetSceneKey(SCENE scene)
    {
        string sceneName = StringTable.GetString127();
        switch (scene)
        {
            case SCENE.LOAD:
                sceneName = StringTable.GetString234(); break;
            case SCENE.INTRO:
                sceneName = StringTable.GetString235(); break;
            case SCENE.LOBBY_HOLDEM:
                sceneName = StringTable.GetString236(); break;
            case SCENE.TABLE:
                sceneName = StringTable.GetString237(); break;
            case SCENE.NINETEEN:
                sceneName = StringTable.GetString238(); break;
            case SCENE.BACCARAT:
                sceneName = StringTable.GetString239(); break;
            case SCENE.BRALAVIK:
                sceneName = StringTable.GetString240(); break;
        }

        return sceneName;
    }
}
