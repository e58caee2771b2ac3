/*
 * Runs the driving scene's HUD and match flow: a start countdown, the race clock, gear and RPM
 * readouts, pause and navigation buttons, control-scheme selection, sound toggling and the win and
 * lose panels. Start applies saved upgrades to the selected car, restores the control and sound
 * settings, takes the audio listener from the persistent "forSound" object and launches the
 * GoNumbers countdown. Until that countdown clears GoNum, Update leaves the clock alone. After
 * that, the clock counts down in level mode or up in free mode until GameWin or Game_over clears
 * gameRunning. Settings and progress pass between scenes through PlayerPrefs keys such as
 * FreeMode, MyCar, Controller, Level and Total_Coin.
 */
using UnityEngine;
using System.Collections;using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;

public class PLAY_AREA : MonoBehaviour
{
	public Canvas Pause;
	public RawImage ArrowImg;
	public Texture[] Arrow;
	public RawImage SterringImg;
	public Texture[]  Sterring;
	public RawImage TiltImg;
	public Texture[]  Tilt;
	public RawImage SoundImg;
	public Texture[]  Sound;
	private bool gameRunning=true;
	/// <summary>
	/// Seconds on the clock: 100 in level mode, shown as 01:40, and reset to 0 by Awake in free
	/// mode, where it counts up instead.
	/// </summary>
	public Text Timer;	private float TimerCounter = 100;
	public Text MeterText;
	public Canvas Lose;
	public Canvas Win;
	public Text LevelTEXT;
	public Text BonusTEXt;
	public Text TotalTEXT;
	public Text GearTEXT;
	private TimeSpan Ts;
	public RawImage Numbers;
	/// <summary>
	/// Stays true while the countdown images show, so Update does not move the clock yet.
	/// </summary>
	private bool GoNum=true;
	public Texture[] NumberTex;
	/// <summary>
	/// Index into NumberTex that runs from 0 to 3, so NumberTex needs at least four textures.
	/// </summary>
	private int num = 0;
	public Image RPMImg;
	public Text levelTex;
	public Button FreeW;
	public Button Freel;
		// Use this for initialization
	void Awake(){

		// Awake runs before Start, so in free mode the Level component is off and the clock starts
		// at zero before the first frame.
		if(PlayerPrefs.GetInt("FreeMode")==1){
			GetComponent<Level>().enabled = false;TimerCounter=0;
		}
		else{
			GetComponent<Level>().enabled = true;
		}
  	}	

	void Start ()
	{

		LevelUpCar();
		ControllerTexset();
		FindObjectOfType<RCC_MobileButtons>().ChangeController(PlayerPrefs.GetInt("Controller"));
		VolumeONOFF();
		
		// Moves the audio listener from the persistent "forSound" object onto this object so only
		// one listener is active. Home_Click, Restrat_Click and Car_Set move it back.
		GameObject thisOBJ = GameObject.Find("forSound");
        if (thisOBJ)
        {
            Destroy(thisOBJ.GetComponent<AudioListener>());
        this.gameObject.AddComponent<AudioListener>();}
        
        if(PlayerPrefs.GetInt("FreeMode")==1){
        	GameObject thisOBJF = GameObject.Find("Arrow");
	    if (thisOBJF)
	    {thisOBJF.SetActive(false);}
	    }
	    else
	    {
	    	GetComponent<Level>().enabled = true;
	    }

	    // Hides the ad component's FreeCan canvas and the banner for the length of play.
	    GameObject thisOBJE = GameObject.Find("Mobile_AD");if (thisOBJE)
      {
        GoogleMobileAdsDemoScript AD = thisOBJE.GetComponent<GoogleMobileAdsDemoScript>();AD.FreeCan.enabled = false;AD.HideBannerAds();}

      StartCoroutine("GoNumbers");		
	}
	public void VolumeONOFF(){
		// Applies the saved soundImage value without changing it. Any value except 1 starts the
		// play-area track and shows Sound[1]. A value of 1 stops it and shows Sound[0]. Both
		// branches stop the menu music.
		if (PlayerPrefs.GetInt("soundImage") != 1)
        {
	           GameObject thisOBJ = GameObject.Find("forSound");if (thisOBJ)
               {BGSound BS = thisOBJ.GetComponent<BGSound>();BS.bgStop();BS.playAreaPlay();}
       		SoundImg.texture = Sound[1];}else{
       			GameObject thisOBJ = GameObject.Find("forSound");if (thisOBJ)
               {BGSound BS = thisOBJ.GetComponent<BGSound>();BS.bgStop();BS.playAreaStop();}
       			SoundImg.texture = Sound[0];}
	}
	public void musicOnOff()
    {
        // Flips sound1 between 0 (on) and 1 (off) and keeps soundImage equal to it. It sets
        // allSound to 1 either way, and the splash scene reads that value. ClickSound uses sound1
        // to decide whether to play.
        if (PlayerPrefs.GetInt("sound1")==0)
        {
        	GameObject thisOBJ = GameObject.Find("forSound");if (thisOBJ)
               {BGSound BS = thisOBJ.GetComponent<BGSound>();BS.bgStop();BS.playAreaStop();}
       		SoundImg.texture = Sound[0];
            PlayerPrefs.SetInt("sound1", 1);
            PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 1);
        }
        else
        {
        	GameObject thisOBJ = GameObject.Find("forSound");if (thisOBJ)
               {BGSound BS = thisOBJ.GetComponent<BGSound>();BS.bgStop();BS.playAreaPlay();}
       		SoundImg.texture = Sound[1];
            PlayerPrefs.SetInt("sound1", 0);
            PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 0);
        }
    }	
	
	
	void Update(){
	// Win or lose clears gameRunning, freezing the clock.
	if(gameRunning){	
	 if(!GoNum){
		if(PlayerPrefs.GetInt("FreeMode")==0)
			{Time_StarDisplay();}
	      else{TimerCounter= Mathf.Max(0, TimerCounter+Time.deltaTime);
		Ts = TimeSpan.FromSeconds(TimerCounter);		
			int min=Ts.Minutes;
			int sec=Ts.Seconds;			

		Timer.text = min.ToString("00")+":"+ sec.ToString("00");}
	}}
	// Meter and Gear run every frame, including during the countdown and after a win or loss.
	Meter();
	Gear();}
	void LevelUpCar(){
		// Keys join a stat name and the MyCar index, for example CarSpeedLevel1 for car 1. Each
		// level adds a fixed step: at level 2 the car gains +6 maxspeed, +1600 brakeTorque and +6
		// steerAngle. Because it adds to the current values, a second call would stack the bonus.
		int speedLevelUp = PlayerPrefs.GetInt("CarSpeedLevel"+PlayerPrefs.GetInt("MyCar"));
		int brakeLevelUp = PlayerPrefs.GetInt("CarBrakeLevel"+PlayerPrefs.GetInt("MyCar"));
		int steerLevelUp = PlayerPrefs.GetInt("CarSteeringLevel"+PlayerPrefs.GetInt("MyCar"));
		RCC_CarControllerV3 Car=GetComponent<RMCSmoothCamera>().UserTruck[PlayerPrefs.GetInt("MyCar")].gameObject.GetComponent<RCC_CarControllerV3>();
        Car.maxspeed += speedLevelUp * 3;
        Car.brakeTorque += brakeLevelUp * 800;
        Car.steerAngle += steerLevelUp * 3;
	}
	/// <summary>
	/// Shows NumberTex[0], then advances one texture per second. NumberTex[3] stays up one more
	/// second, then the coroutine releases the clock, sets heightDamping to 5, calls
	/// KillOrStartEngine on the selected car and hides the image. WaitForSeconds uses scaled time,
	/// so pausing also holds the countdown.
	/// </summary>
	IEnumerator GoNumbers(){
		Numbers.texture = NumberTex[num];
		GetComponent<RMCSmoothCamera>().height	= 8; 				
	    GetComponent<RMCSmoothCamera>().distance  = 8;
	    GetComponent<RMCSmoothCamera>().heightDamping = 1;
	    GetComponent<RMCSmoothCamera>().height	= 1.5f; 				
	    GetComponent<RMCSmoothCamera>().distance  = 3.5f;
    while(true){
		num = num+1;
		yield return new WaitForSeconds(1);
		Numbers.texture = NumberTex[num];
		if (num==3){
		yield return new WaitForSeconds(1);GoNum=false;GetComponent<RMCSmoothCamera>().heightDamping = 5;
		GetComponent<RMCSmoothCamera>().UserTruck[PlayerPrefs.GetInt("MyCar")].GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
		Numbers.enabled=false;
		StopCoroutine("GoNumbers");
		}
	}
	}
	public void Pause_Click(){		ClickSound();
		// A timeScale of 0 makes Time.deltaTime zero, so the clock in Update stops, and a listener
		// volume of 0 mutes all audio. Continu undoes both.
		Pause.enabled = true;Time.timeScale = 0;
		AudioListener.volume=0f;
	}
	public void Arrow_Button()
	{	ClickSound();
		// Index 0 of each texture pair is the selected look and index 1 the unselected one. The
		// choice is saved as Controller 0, 1 or 2 and passed at once to RCC_MobileButtons, the
		// same value that Start and ControllerTexset read.
		ArrowImg.texture = Arrow[0];
		SterringImg.texture = Sterring[1];
		TiltImg.texture  = Tilt[1];
		PlayerPrefs.SetInt("Controller", 0);
		FindObjectOfType<RCC_MobileButtons>().ChangeController(PlayerPrefs.GetInt("Controller"));
	}
	public void Steering_Button()
	{	ClickSound();
		SterringImg.texture = Sterring[0];
		ArrowImg.texture = Arrow[1];
		TiltImg.texture  = Tilt[1]; 
		PlayerPrefs.SetInt("Controller", 1);
		FindObjectOfType<RCC_MobileButtons>().ChangeController(PlayerPrefs.GetInt("Controller"));	}
	public void Tilt_Button()
	{	ClickSound();
		TiltImg.texture = Tilt[0];
		SterringImg.texture  = Sterring[1];
		ArrowImg.texture = Arrow[1];
		PlayerPrefs.SetInt("Controller", 2);	
		FindObjectOfType<RCC_MobileButtons>().ChangeController(PlayerPrefs.GetInt("Controller"));
	}
	public void Sound_Button()
	{	ClickSound();
		// Swaps only the icon; it changes neither audio nor any saved setting.
		if(SoundImg.texture == Sound[0])	
			{SoundImg.texture = Sound[1];}
		else if(SoundImg.texture == Sound[1])	
		        {SoundImg.texture = Sound[0];}
	}
	public void Continu()
	{	ClickSound();
		Pause.enabled = false;
		Time.timeScale =1;
		AudioListener.volume=1f;
	}
	public void Home_Click(){
	    ClickSound();
		// Setting OneTimeSound to 0 makes the splash scene apply VolumeONOFF once when it loads.
		PlayerPrefs.SetInt("OneTimeSound", 0);
		// Time scale and volume are restored here because the pause menu set both to 0.
		Application.LoadLevel("Splce_Scrren");Time.timeScale = 1;
		AudioListener.volume=1f;
	    GameObject thisOBJ = GameObject.Find("Mobile_AD");if (thisOBJ)
         {GoogleMobileAdsDemoScript AD = thisOBJ.GetComponent<GoogleMobileAdsDemoScript>();
          AD.Show_I();}
		GameObject thisOBJF = GameObject.Find("forSound");
        if (thisOBJF)
        {Destroy(this.gameObject.GetComponent<AudioListener>());
        thisOBJF.AddComponent<AudioListener>();}
		}
	public void Restrat_Click()
	{	ClickSound();
		Application.LoadLevel("off road map");Time.timeScale = 1;
		AudioListener.volume=1f;
		GameObject thisOBJ = GameObject.Find("forSound");
        if (thisOBJ)
        {Destroy(this.gameObject.GetComponent<AudioListener>());
        thisOBJ.AddComponent<AudioListener>();}
	}
	void Time_StarDisplay()
	{
		// Counts down and stops at 0. The whole-second check ends the game once less than a second
		// remains: 0.6 truncates to 0, the text reads 00:00 and Game_over runs. Game_over clears
		// gameRunning, so this check fires only once.
		TimerCounter= Mathf.Max(0, TimerCounter-Time.deltaTime);
		Ts = TimeSpan.FromSeconds(TimerCounter);
		int min=Ts.Minutes;
		int sec=Ts.Seconds;
		
		Timer.text = min.ToString("00")+":"+ sec.ToString("00");
		if((int)TimerCounter==0)
			{Game_over();}
	}
	public void ControllerTexset()
		{
			// A Controller value other than 0, 1 or 2 leaves the textures as they are.
			int Controller = PlayerPrefs.GetInt("Controller");		
			if (Controller == 0)
				{			ArrowImg.texture = Arrow[0];			SterringImg.texture = Sterring[1];			TiltImg.texture = Tilt[1];		}
			else if (Controller == 1)
				{			SterringImg.texture = Sterring[0];			ArrowImg.texture = Arrow[1];			TiltImg.texture = Tilt[1];		}
			else if(Controller == 2)
				{			TiltImg.texture = Tilt[0];			SterringImg.texture = Sterring[1];			ArrowImg.texture = Arrow[1];		}
		}
	void levelUpValueSet(){
		
		// Levels run from 1 to 20. Below 20 the level advances, and if the new level is past
		// unlockLevel, unlockLevel rises by one. For example, Level 5 with unlockLevel 5 becomes
		// Level 6 with unlockLevel 6. At 20 it wraps to 1 and leaves unlockLevel unchanged.
		int level = PlayerPrefs.GetInt("Level");
					if(level <20)
					{PlayerPrefs.SetInt("Level", level + 1);int levelUnlock = PlayerPrefs.GetInt("unlockLevel");
		             if((level+1)>levelUnlock){PlayerPrefs.SetInt("unlockLevel",levelUnlock+1);}}
					else
					{PlayerPrefs.SetInt("Level", 1);}
	}
	public void Meter()
	{
		levelTex.text = "Lvl " + PlayerPrefs.GetInt("Level");
	}
	public void Gear()
	{
		GearTEXT.text = "Gr " + GetComponent<RMCSmoothCamera>().UserTruck[PlayerPrefs.GetInt("MyCar")].GetComponent<RCC_CarControllerV3>().currentGear;
		// Shows engineRPM as a fraction of 8000, so 4000 rpm fills half the gauge.
		RPMImg.fillAmount = GetComponent<RMCSmoothCamera>().UserTruck[PlayerPrefs.GetInt("MyCar")].GetComponent<RCC_CarControllerV3>().engineRPM / 8000f;
	}
	public void Car_Set(){
		// Clears this object's rotation and lifts it 3 units in world space, then hands the audio
		// listener back to "forSound".
		transform.rotation = Quaternion.identity;
		transform.position = new Vector3(transform.position.x,transform.position.y + 3,transform.position.z);		
    GameObject thisOBJF = GameObject.Find("forSound");
        if (thisOBJF)
        {Destroy(this.gameObject.GetComponent<AudioListener>());
        thisOBJF.AddComponent<AudioListener>();}	}
    public void GameWin()
    {
    	// The cast applies before the multiplication, so the bonus is two coins per whole second
    	// left. For example, 42.7 seconds gives 84, and with the fixed 300 the total is 384, which
    	// is added to Total_Coin.
    	int levelEnd=300;int TimeCoin = (int)TimerCounter*2;
    	int TotalCoin = levelEnd+TimeCoin;
    	LevelTEXT.text = levelEnd.ToString();BonusTEXt.text = TimeCoin.ToString();TotalTEXT.text = TotalCoin.ToString();
    	PlayerPrefs.SetInt("Total_Coin", PlayerPrefs.GetInt("Total_Coin") + TotalCoin);
    	Win.enabled = true;	gameRunning=false; AudioListener.volume=0f;
		levelUpValueSet();
    	GameObject thisOBJ = GameObject.Find("Mobile_AD");
         if (thisOBJ)
          {GoogleMobileAdsDemoScript AD = thisOBJ.GetComponent<GoogleMobileAdsDemoScript>();AD.Show_I();}
    }
    public void Game_over(){    	gameRunning=false;Lose.enabled = true;AudioListener.volume=0f;
    	// Making the selected car's Rigidbody kinematic stops physics from moving it after a loss.
    	GetComponent<RMCSmoothCamera>().UserTruck[PlayerPrefs.GetInt("MyCar")].GetComponent<Rigidbody>().isKinematic = true;
    	GameObject thisOBJ = GameObject.Find("Mobile_AD");
         if (thisOBJ)
          {GoogleMobileAdsDemoScript AD = thisOBJ.GetComponent<GoogleMobileAdsDemoScript>();AD.Show_I();}
    }
    public void Freew_Click(){
     ClickSound();
    	GameObject thisOBJ = GameObject.Find("Mobile_AD");
         if (thisOBJ)
          {GoogleMobileAdsDemoScript AD = thisOBJ.GetComponent<GoogleMobileAdsDemoScript>();
          // The button is disabled only when the ad object was found, so without it the button
          // stays clickable.
          AD.Free_Couin();FreeW.interactable = false;}
    }
    public void Freel_Click(){
     ClickSound();
    	GameObject thisOBJ = GameObject.Find("Mobile_AD");
         if (thisOBJ)
          {GoogleMobileAdsDemoScript AD = thisOBJ.GetComponent<GoogleMobileAdsDemoScript>();
          AD.Free_Couin();Freel.interactable = false;}
    }
	
	private void ClickSound()
    {
        // Plays the click effect only while sound1 is not 1, which is the muted value.
        if (PlayerPrefs.GetInt("sound1")!=1)
        { 
            GameObject thisOBJ = GameObject.Find("forSound");
            if (thisOBJ != null)
            {BGSound BS = thisOBJ.GetComponent<BGSound>();
            BS.BTEffect();}
        }
    }
	
}
