// The maker's screen resolution class: names the art folder ("hd" or "sd") that suits the screen.
using UnityEngine;

public static class ResolutionInfo
{
    private static string _current;

    public static string Current
    {
        get
        {
            if (_current == null)
            {
                _current = Screen.height >= 1080 ? "hd" : "sd";
            }
            return _current;
        }
    }

    public static void Reset()
    {
        _current = null;
    }
}
