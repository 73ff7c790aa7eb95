/*
 * Drives the car selection screen. Start caches each car's child objects by path and sets its
 * owned or equipped look from the car table, while the button handlers buy, equip or randomly
 * unlock cars and write the results back to the car and play-area records. Cars are numbered from
 * 1 in the database and indexed from 0 in the arrays here, which is why i+1 appears throughout.
 * After each purchase or equip, SelectAndPriceIsActive re-reads the database to refresh every car,
 * and ScrollToTargetCar eases the horizontal scrollbar toward the newValue entry for targetCar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectCarPanel : MonoBehaviour 
{
	public Text coinText;
	public Transform[] car;
	public Transform[] Coin;
	public Transform[] PriceText;
	public Text[] SelectedText;
	public Transform[] spotLight;
	public Transform[] InnerDark;
	public Transform[] InnerLight;
	public Button rewardButton;

	public RectTransform moveSlider;

	public float Speed;

	/// <summary>
	/// Holds the 1-based numbers of cars not yet owned; Start fills it, and purchases shrink it so
	/// the random purchase draws only from unowned cars.
	/// </summary>
	public List<int> randomCar=new List<int>();

	public ScrollRect scrollRect;

	private Vector3 vec;

    /// <summary>
    /// Holds the 0-based index into newValue of the car the scrollbar eases toward.
    /// </summary>
    private int targetCar;

    public float[] newValue;
	private void OnEnable()
	{
        coinText.text = UpdateSQLData.Instance.T_Coin.ToString();
        rewardButton.interactable = true;
        // Starts the scroll toward newValue[targetCar]; on first enable this runs before Start, so
        // targetCar is still 0.
        StartCoroutine("ScrollToTargetCar");
    }
	// Use this for initialization
	void Start () 
	{
        // These arrays are rebuilt to match car's length, so any values assigned to them in the
        // inspector are replaced.
        Coin = new Transform[car.Length];
		PriceText = new Transform[car.Length];
		SelectedText = new Text[car.Length];
		spotLight = new Transform[car.Length];
		InnerDark = new Transform[car.Length];
		InnerLight = new Transform[car.Length];

		for(int i=0;i<car.Length;i++)
		{
			Coin[i] = car[i].Find("PriceTag/Coin");
			// The price and status texts carry the 1-based car number in their names; for example,
			// car index 0 looks up PriceText1 and Text1.
			PriceText[i] = car[i].Find("PriceTag/Coin/PriceText"+(i+1));
			SelectedText[i] = car[i].Find("PriceTag/Text"+(i+1)).GetComponent<Text>();
			spotLight[i]=car[i].Find("Spotlight");
			InnerDark[i]=car[i].Find("InnerDark");
			InnerLight[i]=car[i].Find("InnerLight");

			// Field 4 of the car record acts as an owned flag: 0 shows the price from field 3 and
			// lists the car for random purchase, while any other value hides the coin tag.
			if(int.Parse(ExistingDBScript.Instance.Get_Car_Info(4, (i+1)))== 0)
			{
				PriceText[i].GetComponent<Text>().text=ExistingDBScript.Instance.Get_Car_Info(3, (i+1));
				randomCar.Add(i+1);
				SelectedText[i].gameObject.SetActive(false);
				spotLight[i].gameObject.SetActive(false);

				InnerDark[i].gameObject.SetActive(true);
				InnerLight[i].gameObject.SetActive(false);
			}
			else
			{
				Coin[i].gameObject.SetActive(false);

				// Play-area field 1 holds the 1-based number of the equipped car.
				if(int.Parse(ExistingDBScript.Instance.Get_Playarea_Info(1,1))==(i+1))
				{   
					SelectedText[i].text="Equiped";
					SelectedText[i].color=new Color32(254,213,13,255);
					InnerDark[i].gameObject.SetActive(false);
					InnerLight[i].gameObject.SetActive(true);
                    targetCar = i;
                    // Restarts the scroll now that targetCar points at the equipped car.
                    StartCoroutine("ScrollToTargetCar");
				}
			}
		}
	}
	IEnumerator ScrollToTargetCar()
	{
		yield return new WaitForSeconds(0);
		while(true)
		{
			// Each zero-second wait yields for about a frame, so the scrollbar moves once per
			// frame.
			yield return new WaitForSeconds(0);
			// Lerp by deltaTime*Speed covers a fraction of the remaining gap each frame, so the
			// motion slows as it nears the target. For example, Speed 5 at 0.02 s per frame closes
			// 10% of the gap per frame.
			scrollRect.horizontalScrollbar.value = Mathf.Lerp(scrollRect.horizontalScrollbar.value, newValue[targetCar], Time.deltaTime * Speed);
            // The stop test compares the scrollbar value, rounded to two decimal places, with the
            // target value.
            if ((float)System.Math.Round(scrollRect.horizontalScrollbar.value, 2) == newValue[targetCar])
            {
                StopCoroutine("ScrollToTargetCar");
            }
        }
	}

    /// <summary>
    /// Rebuilds every car's visuals from the database. Unowned cars are dimmed and have no status
    /// text, the equipped car gets the highlighted "Equiped" label, and other owned cars get a
    /// white "Select" label. For the equipped car it also copies the car's number into
    /// UpdateSQLData.playareaCar and saves it, keeping that cached play-area state in step with the
    /// table.
    /// </summary>
    private void SelectAndPriceIsActive()
	{
		for(int i=0;i<car.Length;i++)
		{
			if(int.Parse(ExistingDBScript.Instance.Get_Car_Info(4, (i+1)))!=1)
			{
				SelectedText[i].gameObject.SetActive(false);
				spotLight[i].gameObject.SetActive(false);

				InnerDark[i].gameObject.SetActive(true);
				InnerLight[i].gameObject.SetActive(false);
			}
			else
			{
				Coin[i].gameObject.SetActive(false);

				if(int.Parse(ExistingDBScript.Instance.Get_Playarea_Info(1,1))==(i+1))
				{
					SelectedText[i].gameObject.SetActive(true); 
					SelectedText[i].text="Equiped";
					SelectedText[i].color=new Color32(254, 213, 13, 255);
					spotLight[i].gameObject.SetActive(true);
					InnerDark[i].gameObject.SetActive(false);
					InnerLight[i].gameObject.SetActive(true);
					UpdateSQLData.Instance.playareaCar=(i+1);
					UpdateSQLData.Instance.Update_PlayArea_Info();
				}
				else if(int.Parse(ExistingDBScript.Instance.Get_Car_Info(4, (i+1)))==1)
				{
					SelectedText[i].gameObject.SetActive(true);
					SelectedText[i].text="Select";
					SelectedText[i].color=new Color32(255,255, 255, 255);
					spotLight[i].gameObject.SetActive(true);
					InnerDark[i].gameObject.SetActive(true);
					InnerLight[i].gameObject.SetActive(false);

				}
			}
		}
	}

	//NOTE: VIP Access Back Button Click...
	public void OnBackClick()
	{
		UIManagerSplash.Instance.btSoundPlay();
		UIManagerSplash.Instance.selectCarAnimation.Play("VIPAccessOut");
        StartCoroutine("VIPAccessOut");
    }

	//NOTE: when player click on any V.I.P buy or select button this function worked...
	public void OnCarBuyAndSelectClick(int carNumber)
	{
        // carNumber is 1-based. An unowned car is bought only when T_Coin covers its price from
        // field 3; otherwise the video-ad prompt plays. A bought car has its coins deducted and
        // saved, is marked owned, is removed from randomCar and is equipped at once. An owned car
        // is simply equipped.
        GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "CarBuySelect_Button_Click", 1);
        UIManagerSplash.Instance.btSoundPlay();
		if(int.Parse(ExistingDBScript.Instance.Get_Car_Info(4, carNumber))!=1)
		{
			if(UpdateSQLData.Instance.T_Coin >= int.Parse(ExistingDBScript.Instance.Get_Car_Info(3, carNumber)))
			{
				UpdateSQLData.Instance.T_Coin-=int.Parse(ExistingDBScript.Instance.Get_Car_Info(3, carNumber));
				UpdateSQLData.Instance.UpdateGeneralInfoSplash();
				coinText.text=UpdateSQLData.Instance.T_Coin.ToString();

				ExistingDBScript.Instance.Update_Car_Info(carNumber, "Car_"+carNumber, 0, 0, 1);
				randomCar.Remove(carNumber);

				// Only the car argument changes here; the power-up values are passed back from
				// UpdateSQLData as they are.
				ExistingDBScript.Instance.Update_Playarea_Info(1, carNumber, UpdateSQLData.Instance.playareaMagnet, UpdateSQLData.Instance.playareaBomb, 
					UpdateSQLData.Instance.playareaMissile, UpdateSQLData.Instance.playareaMaelstrom, UpdateSQLData.Instance.playareaMagnetTime, 
					UpdateSQLData.Instance.playareaMaelstromTime, UpdateSQLData.Instance.playareaCoinspeed);
				
				SelectAndPriceIsActive();
			}
			else
			{
				UIManagerSplash.Instance.selectCarAnimation.Play("VideoAdAnimation");
			}
		}
		else 
		{
			ExistingDBScript.Instance.Update_Playarea_Info(1, carNumber, UpdateSQLData.Instance.playareaMagnet, UpdateSQLData.Instance.playareaBomb, 
				UpdateSQLData.Instance.playareaMissile, UpdateSQLData.Instance.playareaMaelstrom, UpdateSQLData.Instance.playareaMagnetTime, 
				UpdateSQLData.Instance.playareaMaelstromTime, UpdateSQLData.Instance.playareaCoinspeed);
			
			SelectAndPriceIsActive();
		}
	}
	/// <summary>
	/// Buys a random unowned car for a flat 4000 coins, does nothing when none are left, and plays
	/// the video-ad prompt when coins fall short. For example, with randomCar {2,5,7}, Range(0,3)
	/// returning 1 buys and equips car 5, sets targetCar to 4 and leaves the list as {2,7}.
	/// </summary>
	public void randomCarPurchaseClick()
	{
        GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "RandomCarSelect_Button_Click", 1);
        UIManagerSplash.Instance.btSoundPlay();
        if (randomCar.Count != 0)
		{
			if(UpdateSQLData.Instance.T_Coin>=4000)
			{
				int randomValue = Random.Range(0, randomCar.Count);

				UpdateSQLData.Instance.T_Coin -=4000;
				UpdateSQLData.Instance.UpdateGeneralInfoSplash();
				coinText.text=UpdateSQLData.Instance.T_Coin.ToString();

				ExistingDBScript.Instance.Update_Car_Info(randomCar[randomValue], "Car_"+randomCar[randomValue], 0, 0, 1);

				ExistingDBScript.Instance.Update_Playarea_Info(1, randomCar[randomValue], UpdateSQLData.Instance.playareaMagnet, UpdateSQLData.Instance.playareaBomb, 
					UpdateSQLData.Instance.playareaMissile, UpdateSQLData.Instance.playareaMaelstrom, UpdateSQLData.Instance.playareaMagnetTime, 
					UpdateSQLData.Instance.playareaMaelstromTime, UpdateSQLData.Instance.playareaCoinspeed);
				
				SelectAndPriceIsActive();
                // The car number and index are read before Remove, which shifts the list; targetCar
                // converts the 1-based number to the 0-based scroll index.
                targetCar = randomCar[randomValue] - 1;
                randomCar.Remove(randomCar[randomValue]);
                StartCoroutine("ScrollToTargetCar");
			}
			else
			{
				UIManagerSplash.Instance.selectCarAnimation.Play("VideoAdAnimation");
			}
		}
	}
	/// <summary>
	/// Shows the no-internet panel when offline. Otherwise it calls Show_R on the ads script, sets
	/// both of its reward fields to 1 and disables rewardButton until OnEnable re-enables it the
	/// next time the panel opens.
	/// </summary>
	public void On100CoinPlusClick()
	{
 		GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "On100CoinPlus_Button_Click", 1);

		UIManagerSplash.Instance.btSoundPlay();
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			UIManagerSplash.Instance.noInternetPanel.gameObject.SetActive(true);
			UIManagerSplash.Instance.noInternetAnimation.Play("ChallengeIN");
		}
		else
		{
			GoogleMobileAdsDemoScript.Instance.Show_R();

			GoogleMobileAdsDemoScript.Instance.rewardInt=1;
			GoogleMobileAdsDemoScript.Instance.rewardIntForUpdate=1;

			rewardButton.interactable=false;
		}
	}
	/// <summary>
	/// Waits until the VIPAccessOut animation that OnBackClick started stops playing, then swaps
	/// this panel for the splash panel and plays the splash entry animation.
	/// </summary>
	IEnumerator VIPAccessOut()
	{
		yield return new WaitWhile(() => UIManagerSplash.Instance.selectCarAnimation.IsPlaying("VIPAccessOut"));
		UIManagerSplash.Instance.splashPanel.gameObject.SetActive(true);
		UIManagerSplash.Instance.selectCarPanel.gameObject.SetActive(false);

		UIManagerSplash.Instance.splashAnimation.Play ("SplashIN");
	}
}
