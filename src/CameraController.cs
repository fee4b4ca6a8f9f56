/*
 * Sets the tk2d camera to fit screen height, turns off multi-touch, sets up the TJSDK singleton,
 * shows its banner one second later, and passes the Escape key to TJSDK's quit handler.
 */
using UnityEngine;
using TapTap.TapAd;
using TapTap.TapAd.Internal;
using System.Collections;
using UnityEngine.Assertions;

public class CameraController : MonoBehaviour
{

    // 单例模式，供访问
    public static CameraController instance;

    // 摄像机组件
    tk2dCamera mainCamera;
    float quittime;
    void Awake()
    {
        // gameObject是该脚本所附着的物体;
        mainCamera = gameObject.GetComponent<tk2dCamera>();

        // 按高度适配屏幕
        mainCamera.resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;

        // 禁止multi-touch，刚才遇到了这个问题，不加好像没问题
        Input.multiTouchEnabled = false;


        //初始化taptapSDK
        TJSingleton<TJSDK>.Instance.Setup();
 
        // Started after Setup, so the banner request is made only once the SDK has been set up and
        // the delay has passed.
        StartCoroutine(ShowBanner());

    }

    IEnumerator ShowBanner()
    {
        //SDK初始化时显示banner会有问题，延迟几秒显示
        yield return new WaitForSeconds(1f);
        TJSingleton<TJSDK>.Instance.ShowBanner(null);
   
    }
  
    // Use this for initialization
    void Start()
    {

        
    }

    void Update()
    {
        // On Android, Unity reports the back button as KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJSingleton<TJSDK>.Instance.QuitGame();
        }
    }
    
}
