/*
 * Drives the main menu: it shows the coin total, seeds first-launch defaults, restores the menu
 * music state and handles the settings, control, play, exit and link buttons. Start seeds
 * PlayerPrefs on the first run. Then, when allSound is 1, it either applies the saved sound state
 * once through VolumeONOFF or only syncs the icon. Control choices are only stored under
 * Controller here, and the driving scene applies them when it starts. Audio goes through the
 * BGSound component on the persistent "forSound" object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SPLSH_SCRIPT : MonoBehaviour
{
	public Canvas Control;
	public RawImage ArrowImg;
	public Texture[] Arrow;
	public RawImage SterringImg;
	public Texture[]  Sterring;
	public RawImage TiltImg;
	public Texture[]  Tilt;
	public RawImage SoundImg;
	public Texture[]  Sound;
	public Text CoinBox;
	public Canvas ADimg;
	public Canvas ExitCanvas;




    // Use this for initialization
    void Start()
    {		Time.timeScale = 1;
    		CoinBox.text = PlayerPrefs.GetInt("Total_Coin").ToString();
        //It is checking that to play music initial
        if (PlayerPrefs.GetInt("FCheck") == 0)
        {musicOnOff();
            // A nonzero FCheck keeps this block to the first launch. The musicOnOff call above
            // sets allSound to 1, and sound1 and soundImage go back to 0. Together with the
            // default OneTimeSound of 0, that makes the block below start the menu music through
            // VolumeONOFF.
            PlayerPrefs.SetInt("FCheck", 50);
            PlayerPrefs.SetInt("sound1", 0);PlayerPrefs.SetInt("soundImage", 0);
            // Car 0 is the free car; each car's stats go to level 8, and a video unlock of car id needs level 2 x id.
            PlayerPrefs.SetInt("0UnLock", 1);PlayerPrefs.SetInt("Level", 1);PlayerPrefs.SetInt("unlockLevel", 1);
            for (int id = 0; id < 4; id++)
            {PlayerPrefs.SetInt(id + "SpeedLevel", 8);PlayerPrefs.SetInt(id + "BrakeLevel", 8);PlayerPrefs.SetInt(id + "SteeringLevel", 8);PlayerPrefs.SetInt("CarUnlock" + id, 2 * id);}
         }

        // OneTimeSound is 0 on first launch or after Home_Click, so the saved sound state is
        // applied once. It is then marked, and later visits only match the icon to soundImage.
        if (PlayerPrefs.GetInt("allSound") == 1)
        {if (PlayerPrefs.GetInt("OneTimeSound")==0){VolumeONOFF();PlayerPrefs.SetInt("OneTimeSound", 12345);}
         else{
        if (PlayerPrefs.GetInt("soundImage") != 1)
            { SoundImg.texture = Sound[1];}
        else{SoundImg.texture = Sound[0];}
            }
        }
		
		GameObject thisOBJF = GameObject.Find("Mobile_AD");if (thisOBJF)
     {GoogleMobileAdsDemoScript AD = thisOBJF.GetComponent<GoogleMobileAdsDemoScript>();AD.FreeCan.enabled = true;}
        StartCoroutine("Hide");
    }
    /// <summary>
    /// Waits 0.1 seconds of scaled time, then hides both banners and keeps FreeCan enabled. It does
    /// nothing if the ad object is absent.
    /// </summary>
    IEnumerator Hide()
	{	yield return new WaitForSeconds(.1f);
		GameObject thisOBJF = GameObject.Find("Mobile_AD");
         if (thisOBJF)
         {GoogleMobileAdsDemoScript AD = thisOBJF.GetComponent<GoogleMobileAdsDemoScript>();
          AD.FreeCan.enabled=true;AD.HideBannerAds();AD.HideBannerTop();}
	}
	
	void Update(){
    		// Rereads Total_Coin every frame so changes made elsewhere while the menu is open show
    		// up.
    		CoinBox.text = PlayerPrefs.GetInt("Total_Coin").ToString();	

	}
	/// <summary>
	/// Each call toggles the settings canvas between shown and hidden.
	/// </summary>
	public void Open_Setting()
	{ClickSound();	if(Control.enabled){Control.enabled = false;}
		else{Control.enabled = true;}

	}
	  public void Play_click()
    {   ClickSound();
    	Application.LoadLevel("Choose_car");
    }
    public void Back_Control()
    {	ClickSound();
    	Control.enabled = false;
    }
	/// <summary>
	/// Only saves Controller and updates the icons; the driving scene applies the scheme in its
	/// Start.
	/// </summary>
	public void Arrow_Button()
	{	ClickSound();
		ArrowImg.texture = Arrow[0];		SterringImg.texture = Sterring[1];
		TiltImg.texture  = Tilt[1];			PlayerPrefs.SetInt("Controller", 0);
		        
	}
	public void Steering_Button()
	{	ClickSound();
		SterringImg.texture = Sterring[0];	ArrowImg.texture = Arrow[1];
		TiltImg.texture  = Tilt[1];			PlayerPrefs.SetInt("Controller", 1);
		        
	}
	public void Tilt_Button()
	{	ClickSound();
		TiltImg.texture = Tilt[0];			SterringImg.texture  = Sterring[1];
		ArrowImg.texture = Arrow[1];		PlayerPrefs.SetInt("Controller", 2);
		       
	}
	public void Exit(){ClickSound();
		ExitCanvas.enabled = true;
	}
	public void Yes_Exit(){ClickSound();
		Application.Quit();
	}
	public void No_Exit(){ClickSound();
		ExitCanvas.enabled = false;
	}
	public void More_Game()
    {
    	ClickSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    public void PrivacyPolicyClick()
    {
        Application.OpenURL("http://studio.example/privacy_policy.php");
    }
    void OnDisable(){
    	// Writes the FreeCoinClick marker whenever this component is disabled, which includes the
    	// scene unloading.
    	PlayerPrefs.SetInt("FreeCoinClick", 12345);
    }
    public void AD_Close(){ClickSound();ADimg.enabled = false;}
	public void musicOnOff()
    {
        // Toggles sound1, soundImage and allSound the same way as the driving scene. Here, turning
        // sound on plays the menu track with bgPlay, and both branches stop the play-area track.
        if (PlayerPrefs.GetInt("sound1")==0)
        {
        	GameObject thisOBJ = GameObject.Find("forSound");
            BGSound BS = thisOBJ.GetComponent<BGSound>();BS.bgStop();		BS.playAreaStop();
       		SoundImg.texture = Sound[0];
            PlayerPrefs.SetInt("sound1", 1);						PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 1);					Debug.Log("off");
        }
        else
        {
        	GameObject thisOBJ = GameObject.Find("forSound");
            BGSound BS = thisOBJ.GetComponent<BGSound>();     BS.bgPlay();		BS.playAreaStop();
       		SoundImg.texture = Sound[1];				Debug.Log("on");
            PlayerPrefs.SetInt("sound1", 0);						PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 0);
        }
    }	
	/// <summary>
	/// Applies soundImage without changing it. Any value except 1 plays the menu music and shows
	/// Sound[1]. A value of 1 stops it and shows Sound[0].
	/// </summary>
	public void VolumeONOFF(){if (PlayerPrefs.GetInt("soundImage") != 1)
            {GameObject thisOBJ = GameObject.Find("forSound");   BGSound BS = thisOBJ.GetComponent<BGSound>();
       		BS.bgPlay();		BS.playAreaStop();				SoundImg.texture = Sound[1];}
       		else{GameObject thisOBJ = GameObject.Find("forSound");   BGSound BS = thisOBJ.GetComponent<BGSound>();
       			BS.bgStop();		BS.playAreaStop();			SoundImg.texture = Sound[0];}
	}
	private void ClickSound()
    {
        // As in the driving scene, the click effect plays only while sound1 is not 1.
        if (PlayerPrefs.GetInt("sound1")!=1)
        { GameObject thisOBJ = GameObject.Find("forSound");
            if (thisOBJ != null)
            {
            	BGSound BS = thisOBJ.GetComponent<BGSound>();
            BS.BTEffect();
            }
        }
    }
}
