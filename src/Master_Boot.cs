using TALRAREL.Data;
using TALRAREL.Network;
using TALRAREL.Sound;
using TALRAREL.Tcp;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Boot of the LOAD scene. The objects wired below are the ones the other scenes expect to outlive
/// every scene change (the request runner, the util manager, sound, sprites, the lobby connection,
/// the dialogs, the global wait block, the error reporter and the file log): they sit under this object, which is
/// kept across loads. Start sets the static state nothing else sets, loads the player's settings
/// and goes on to the title (a table process to its table).
/// </summary>
public class Master_Boot : MonoBehaviour
{
    [SerializeField] private NetworkClient networkClient;
    [SerializeField] private Global_UtilManager utilManager;
    [SerializeField] private Global_Sound sound;
    [SerializeField] private Global_SoundLibrary_UI soundLibrary;
    [SerializeField] private Global_Sprite sprite;
    [SerializeField] private TCP_Lobby lobby;
    [SerializeField] private MessageDialog dialog;
    [SerializeField] private Graphic_BlockParent blockParent;
    [SerializeField] private ErrorReporter errorReporter;
    [SerializeField] private FileLogger fileLogger;

    private void Awake()
    {
        // The wait block of every scene: it listens on the slot that survives scene resets.
        blockParent.isGlobal = true;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // LoadSettings reads the saved login into ServerInfo, so ServerInfo must exist first.
        Global_Data.ServerInfo = new PlayerSnapshot();
        Global_Data.LoadSettings();
        SceneManager.LoadScene(SceneLoader.GetSceneKey(Master_TableBoot.Argument == null ? SCENE.INTRO : SCENE.TABLE));
    }
}
