/*
 * Shows one interstitial ad through an Android Java plugin: Awake creates the plugin object and
 * starts loading an ad for InterUnit_Id, then Update polls it every frame and, once an ad is
 * loaded while bol_ is true, clears bol_ and shows it.
 */
using UnityEngine;
using System;

public class AdmobInterstitial : MonoBehaviour
{
		[NonSerialized]
		static AdmobInterstitial s_Controller;
		[NonSerialized]
		public static string InterUnit_Id = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
		[NonSerialized]
		static AndroidJavaObject jo;
		[NonSerialized]
		static int iTime;
		public bool bol_ = true;
		
		public virtual void Awake ()
		{
				s_Controller = this;
				
				// Create the java object
				jo = new AndroidJavaObject ("com.example.googleplayplugin.playads");
				
				// Init Interstitial
				jo.Call ("playintads", InterUnit_Id);
		}//*End - Awake

		public virtual void Update ()
		{
				if (jo.Call<bool> ("isInterstitialLoaded") && bol_) {
						bol_ = false;
						jo.Call ("displayInterstitial");
				}
		}//*End - Update
}
