/*
 * Holds a shared FairyGUI package URL prefix for common resources.
 */
using Newtonsoft.Json;
using UnityEngine;
using FairyGUI;

public class ResAddress {
	public ResAddress() {
	}

    public static string TL_icon = "ui://Res_Common/";

}
