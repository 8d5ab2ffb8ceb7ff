// The maker's UI root: mounts modules by name from the scene's module registry as its children,
// keeps them in mount order (the last is on top) and unmounts them.
using System.Collections.Generic;
using UnityEngine;

public class SelravexUIRoot : MonoBehaviour
{
    private static SelravexUIRoot _instance;

    private SelravexUIRootModules _modules;
    private readonly List<SelravexUIModule> _mounted = new List<SelravexUIModule>();

    public static SelravexUIRoot Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SelravexUIRoot>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The scene's module registry (the scene sets it, or a subclass loads it).
    /// </summary>
    protected SelravexUIRootModules Modules
    {
        get { return _modules; }
        set { _modules = value; }
    }

    /// <summary>
    /// Width of the screen in the UI's virtual pixels.
    /// </summary>
    public int ScreenWidth
    {
        get { return Mathf.RoundToInt(Screen.width * UIRoot.GetPixelSizeAdjustment(gameObject)); }
    }

    public int ScreenHeight
    {
        get { return Mathf.RoundToInt(Screen.height * UIRoot.GetPixelSizeAdjustment(gameObject)); }
    }

    protected virtual void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Mounts the modules the registry names for the start of the scene.
    /// </summary>
    protected virtual void Start()
    {
        if (Modules != null)
        {
            foreach (string moduleName in Modules.MountOnStart)
            {
                Mount(moduleName);
            }
        }
    }

    protected virtual void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    /// <summary>
    /// Instantiates the module registered under moduleName as a child of the root (its Awake runs
    /// inside) and returns it; null when there is no such module.
    /// </summary>
    public virtual SelravexUIModule Mount(string moduleName, object settings = null)
    {
        GameObject template = Modules != null ? Modules.GetModule(moduleName) : null;
        if (template == null)
        {
            Debug.LogError("Module " + moduleName + " is not registered");
            return null;
        }
        GameObject go = Object.Instantiate(template) as GameObject;
        go.name = moduleName;
        Transform t = go.transform;
        t.parent = transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = gameObject.layer;
        go.SetActive(true);

        SelravexUIModule module = go.GetComponent<SelravexUIModule>();
        if (module == null)
        {
            module = go.AddComponent<SelravexUIModule>();
        }
        module.ModuleName = moduleName;
        _mounted.Add(module);
        return module;
    }

    public T Mount<T>(string moduleName, object settings = null) where T : Component
    {
        SelravexUIModule module = Mount(moduleName, settings);
        return module != null ? module.GetComponent<T>() : null;
    }

    public void Unmount<T>(T module) where T : SelravexUIModule
    {
        _mounted.Remove(module);
        if (module != null)
        {
            Destroy(module.gameObject);
        }
    }

    /// <summary>
    /// The mounted modules in mount order, the top one last.
    /// </summary>
    public List<SelravexUIModule> GetModules()
    {
        _mounted.RemoveAll(m => m == null);
        return new List<SelravexUIModule>(_mounted);
    }

    public SelravexUIModule GetModule(string moduleName)
    {
        return GetModules().FindLast(m => m.ModuleName == moduleName);
    }

    public T GetModuleComponent<T>() where T : Component
    {
        foreach (SelravexUIModule module in GetModules())
        {
            T component = module.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }
        return null;
    }

    public List<T> GetModulesComponent<T>() where T : Component
    {
        var list = new List<T>();
        foreach (SelravexUIModule module in GetModules())
        {
            T component = module.GetComponent<T>();
            if (component != null)
            {
                list.Add(component);
            }
        }
        return list;
    }
}
