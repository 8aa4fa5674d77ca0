/*
 * Base class for stage screens: Start calls the virtual initStage, and each frame Update forwards
 * to the overridable runUpdate hook.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StageController : MonoBehaviour
{
    public GameController gameController;

    void Start()
    {
        initStage();
    }

    // Update is called once per frame
    void Update()
    {
        runUpdate();
    }

    public virtual void initStage()
    {
        // gameController stays null until this runs, so an override of initStage must call base
        // before it uses the dialog helpers.
        gameController = GameController.Instance();
    }

    public virtual void runUpdate()
    {
    }

    public virtual void doSupport()
    {
        gameController.dialogManager.getDialogSupport().OnShow();
    }

    public void doSetting()
    {
        gameController.dialogManager.getDialogSetting().OnShow();
    }

    public virtual void initStoreConfig()
    {

    }
}
