/*
 * A UI root whose module mounting can be blocked for one frame: while MountingInProcess is true,
 * Mount logs a warning and returns null. Setting it to true starts a coroutine on the root
 * instance that clears the flag on the next frame. The flag and the coroutine handle are static
 * and shared by every root.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIRoot11x11 : SelravexUIRoot
{
    private static bool _mountingInProcess = false;
    private static Coroutine mountCheckCoroutine;

    public void SetModules(SelravexUIRootModules modules)
    {
        Modules = modules;
    }

    public override SelravexUIModule Mount(string moduleName, object settings = null)
    {
        if (Modules == null)
        {
            // Loads the module set lazily from a prefab named after the active scene.
            Modules = GlobalLoad.Get<GameObject>(GlobalVars.ModulesPath + SceneManager.GetActiveScene().name + ".prefab", string.Empty).GetComponent<SelravexUIRootModules>();
        }

        if (!_mountingInProcess)
        {
            return base.Mount(moduleName, settings);
        }

        Debug.LogWarning(moduleName + " is not mounted, because mounting is blocked at current frame");
        return null;
    }

    public static bool MountingInProcess
    {
        get
        {
            return _mountingInProcess;
        }
        set
        {
            _mountingInProcess = value;
            if (_mountingInProcess && mountCheckCoroutine == null)
            {
                // The stored handle stops a second coroutine while one is pending, so repeated
                // sets in the same frame share one release.
                mountCheckCoroutine = SelravexUIRoot.Instance.StartCoroutine(MountingChecked());
            }
        }
    }

    /// <summary>
    /// The check runs on the root, so a root destroyed before the next frame (a scene change)
    /// ends the block with it.
    /// </summary>
    protected override void OnDestroy()
    {
        _mountingInProcess = false;
        mountCheckCoroutine = null;
        base.OnDestroy();
    }

    private static IEnumerator MountingChecked()
    {
        yield return null;
        MountingInProcess = false;
        mountCheckCoroutine = null;
    }
}
