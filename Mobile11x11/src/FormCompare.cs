/*
 * Shows the home kit next to a guest kit derived from it. Show stores the kit in the static
 * homeKit before mounting, because Start reads it from there. Close unmounts this object's own
 * module.
 */
using Mobile11x11;
using Selravex.UI;
using System;
using UnityEngine;

public class FormCompare : MonoBehaviour
{
    public ShirtPrefab homeShirt;
    public ShirtPrefab guestShirt;

    public static KitInfo homeKit;

    public static void Show(KitInfo kit)
    {
        homeKit = kit;
        SelravexUIRoot.Instance.Mount("form_compare");
    }

    void Start()
    {
        KitInfo guestKit = Utils.SetGuestKit(homeKit);
        homeShirt.Init();
        guestShirt.Init();

        homeShirt.SetKitView(homeKit.Type, homeKit.PrimaryColor, homeKit.SecondaryColor);
        guestShirt.SetKitView(guestKit.Type, guestKit.PrimaryColor, guestKit.SecondaryColor);
    }

    void Update()
    {
    }
    
    public void Close()
    {
        SelravexUIRoot.Instance.Unmount<SelravexUIModule>(GetComponent<SelravexUIModule>());
    }
}
