/*
 * Sets fixed network, display and gameplay values every time the component wakes. Awake writes
 * constants into PlayerPrefs under the keys defined in Utils. Any value already stored under those
 * keys is replaced on each run, so code that reads the keys afterwards sees these numbers. It also
 * turns off shadows on the assigned sun light and turns on scene fog.
 */
using UnityEngine;

public class PlatformSettings : MonoBehaviour {

public Light sunLight;
    void Awake (){

// Photon sends outgoing messages 20 times per second but serializes observed views only 10 times
// per second.
PhotonNetwork.sendRate = 20;
PhotonNetwork.sendRateOnSerialize = 10;
Screen.sleepTimeout = SleepTimeout.NeverSleep;
Application.targetFrameRate = 60;

PlayerPrefs.SetFloat(Utils.keyBackgroundMaxDistance,15000f);
PlayerPrefs.SetFloat(Utils.keyFarMaxDistance,7500f);
PlayerPrefs.SetFloat(Utils.keyMiddleMaxDistance,1000f);
PlayerPrefs.SetFloat(Utils.keyCloseMaxDistance,250f);
PlayerPrefs.SetFloat(Utils.keyVeryCloseMaxDistance,100f);

PlayerPrefs.SetInt(Utils.keyTextureResolution,2);

PlayerPrefs.SetInt(Utils.keyDrawCloud,1);
PlayerPrefs.SetInt(Utils.keyDrawBlobShadow,1);
PlayerPrefs.SetInt(Utils.keyEnableHeadNod,1);
PlayerPrefs.SetInt(Utils.keyDrawDust,1);

PlayerPrefs.SetFloat(Utils.keyFireRateSlowFactor,1f);


PlayerPrefs.SetFloat(Utils.keyTerrainLOD0MaxDistance,10000f);
PlayerPrefs.SetFloat(Utils.keyTerrainLOD1MaxDistance,20000f);
PlayerPrefs.SetFloat(Utils.keyTerrainLOD2MaxDistance,30000f);
PlayerPrefs.SetFloat(Utils.keyTerrainLOD3MaxDistance,40000f);
PlayerPrefs.SetFloat(Utils.keyCloudMaxDistance,20000f);
PlayerPrefs.SetFloat(Utils.keyThermalVisualDistance,10000f);
PlayerPrefs.SetFloat(Utils.keyViewPanXSense,5f);
PlayerPrefs.SetFloat(Utils.keyViewPanYSense,-5f);
PlayerPrefs.SetFloat(Utils.keyViewPanZoomSense,-0.003f);
PlayerPrefs.SetFloat(Utils.keyViewDefaultFOV,80f);

// sunLight must be assigned in the Inspector; otherwise this line throws and fog is never switched
// on.
sunLight.shadows = LightShadows.None;
        RenderSettings.fog = true;
    }

}
