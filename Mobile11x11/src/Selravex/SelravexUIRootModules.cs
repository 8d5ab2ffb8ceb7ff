// The maker's module registry of a scene (the scene's modules prefab): each named child is the
// template of the module mounted under that name; MountOnStart names the modules shown when the
// scene starts.
using System.Collections.Generic;
using UnityEngine;

public class SelravexUIRootModules : MonoBehaviour
{
    public List<string> MountOnStart = new List<string>();

    public GameObject GetModule(string moduleName)
    {
        Transform child = transform.Find(moduleName);
        return child != null ? child.gameObject : null;
    }
}
