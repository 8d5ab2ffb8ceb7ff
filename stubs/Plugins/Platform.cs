// Stand-ins for the device's own plugins: Android runtime permissions (PermissionsManager), the
// native alert dialog (PlatformDialog), the device locale (PreciseLocale) and the iOS keychain
// (KeyChainBinding).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Android runtime permissions: every permission is granted, as on a device where the user allowed
/// them, except those a test puts in Denied. A request for one of those waits for the user's answer
/// (Answer) and raises the matching callback.
/// </summary>
public class PermissionsManager
{
    public static PermissionsManager Current { get; } = new PermissionsManager();

    public readonly HashSet<string> Denied = new HashSet<string>();
    /// <summary>The permission whose request dialog is showing, null when none.</summary>
    public string Requested { get; private set; }

    public event Action<string> OnGrantedCallBack;
    public event Action<string> OnDeniedCallBack;
    public event Action<string> OnUserSkipCallBack;

    public bool CheckPermission(string permission)
    {
        return !Denied.Contains(permission);
    }

    public bool IsShouldShowRequestPermissionRationale(string permission)
    {
        return true;
    }

    public void RequestPermishen(string permission, string title, string text, string okLabel, string skipLabel)
    {
        Requested = permission;
        Debug.Log(string.Format("[permission request] {0}: {1} [{2}] [{3}]", title, text, okLabel, skipLabel));
    }

    /// <summary>The user's answer to the request showing: true allows, false denies, null skips.</summary>
    public void Answer(bool? allow)
    {
        string permission = Requested;
        Requested = null;
        if (allow == true)
            Denied.Remove(permission);
        Action<string> callback = allow == null ? OnUserSkipCallBack : allow.Value ? OnGrantedCallBack : OnDeniedCallBack;
        callback?.Invoke(permission);
    }
}

/// <summary>
/// The native alert dialog: the dialog shown stays in Current until its button is pressed (by a
/// test or the user's answer); pressing runs the action given for it.
/// </summary>
public static class PlatformDialog
{
    public enum Type { SIMPLE, SimpleDialog, DIALOG_WITH_BUTTON }

    public class Dialog
    {
        internal Action OnOk, OnCancel;

        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public Type Kind { get; internal set; }
        public string OkLabel { get; internal set; }
        public string CancelLabel { get; internal set; }

        public void PressOk() { Press(OnOk); }
        public void PressCancel() { Press(OnCancel); }

        private void Press(Action action)
        {
            if (Current == this)
                Current = null;
            action?.Invoke();
        }
    }

    private static string _okLabel, _cancelLabel;

    public static Dialog Current { get; private set; }

    public static void SetButtonLabel(string okLabel, string cancelLabel = null)
    {
        _okLabel = okLabel;
        _cancelLabel = cancelLabel;
    }

    public static void Show(string title, string text, Type type, Action onOk, Action onCancel = null)
    {
        Current = new Dialog { Title = title, Text = text, Kind = type, OkLabel = _okLabel, CancelLabel = _cancelLabel, OnOk = onOk, OnCancel = onCancel };
        Debug.Log(string.Format("[dialog] {0}: {1} [{2}]{3}", title, text, _okLabel, _cancelLabel == null ? "" : " [" + _cancelLabel + "]"));
    }
}

/// <summary>The device's region and language settings: a device set to English (United States).</summary>
public static class PreciseLocale
{
    public static string GetRegion() { return "US"; }
    public static string GetLanguage() { return "en"; }
}

/// <summary>The iOS keychain: one key and value, empty until set, kept while the program runs.</summary>
public static class KeyChainBinding
{
    private static string _key = string.Empty, _value = string.Empty;

    public static void GetKeyChainData(out string key, out string value)
    {
        key = _key;
        value = _value;
    }

    public static void SetKeyChainData(string key, string value)
    {
        _key = key;
        _value = value;
    }
}
