/*
 * Drives the main-menu scene. Awake loads saved progress from PlayerPrefs, and the public methods
 * buy and equip upgrades, buy ammo, browse and buy cars, change settings and start a race. Money
 * is held in SIS.DBManager under the key "MyMoney": each purchase reads it, subtracts the price
 * and writes it back. Ownership flags, equipped items and ammo counts go to PlayerPrefs. Buying an
 * upgrade takes two calls: a selection call opens a confirm panel, and a confirm call re-runs the
 * selection with activeBuy set. FixedUpdate keeps the money and car labels current and saves the
 * browsed car as current whenever it is owned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections;

public class MainMenu : MonoBehaviour {
	/// <summary>
	/// Working copy of the balance. Each purchase reloads it from SIS.DBManager before subtracting,
	/// so the initial value never enters a charge.
	/// </summary>
	int myMoney = 500;
	/// <summary>
	/// Confirm-dialog fields. The Buy* methods fill Name and Price before they show a buy panel,
	/// and the Yes button is kept alongside them.
	/// </summary>
	[System.Serializable]
	public class BuyPanelClass{
		public Text Name;
		public Text Price;

		public Button Yes;
	}

	/// <summary>
	/// Root transforms of the menu screens and dialogs. CurrentPanel, SettingActive and the
	/// purchase methods show and hide them.
	/// </summary>
	[System.Serializable]
	public class Panels{
		public Transform MainMenu;
		public Transform CarGarage;
		public Transform LevelChooser;
		public Transform Settings;
		public Transform BuyPanel;

		public Transform BuyPanelGuns;
		public Transform BuyPanelRokets;
		public Transform BuyPanelShield;

		public Transform NotEnoughMoney;
	}
	public Panels GamePanels;
	

	
	/// <summary>
	/// One entry per selectable car. Its array index is also the suffix of its "BoughtCar"
	/// PlayerPrefs key and the value saved as "CurrentCar".
	/// </summary>
	[System.Serializable]
	public class CarSetting {
		public Transform Car;
		public string Name = "Car1";
		public int price = 20000;
		/// <summary>
		/// Not edited in the inspector. Awake sets it from "BoughtCar&lt;index&gt;", and BuyCar
		/// sets it after a purchase.
		/// </summary>
		[HideInInspector]
		public bool Bought;
		/// <summary>
		/// Holds this car's gun and rocket objects, so the menu can show the equipped upgrade on
		/// every car at once.
		/// </summary>
		public CarPowerClass CarPower;
	}
	public CarSetting[] carSettings;

	Vector3 CarPosition = new Vector3(-2.5f,0.3f, 6.5f);

	#region Differents enums
	public enum ePanels
	{
		MenuPan, SettingsPan, CarGaragePan,  LevelsPan
	}
	/// <summary>
	/// Set by CurrentPanel from an int; values 0 to 3 follow the ePanels order.
	/// </summary>
	ePanels activePanel;
	#endregion

	#region LevelSettingClass
	/// <summary>
	/// One entry per level button. currentLevel tints the chosen button green and the rest white.
	/// </summary>
	[System.Serializable]
	public class LevelSetting{
		public Button panel;
	}
	public LevelSetting[] levelSettings;
	#endregion

	#region StarClass
	[System.Serializable]
	public class StarClass{
		public Image Star1;
		public Image Star2;
		public Image Star3;
	}
	#endregion

	#region CarPowerClass
	/// <summary>
	/// BuyGun, BuyRoket and Awake index Guns and Rokets from 0 to 2, so each array needs at least
	/// three entries.
	/// </summary>
	[System.Serializable]
	public class CarPowerClass{
		public Transform[] Guns;
		public Transform[] Rokets;
	}
	#endregion

	#region Texts
	public Text myMoneyText;
	// Options
	public Text carNameText, carPriceText, bestLevel;
	#endregion

	#region Sliders
	/// <summary>
	/// The upgrade sliders show the equipped tier as a third of their range: 0.33333, 0.66666 or 1
	/// for tiers one to three. axleSlider holds the value saved as "AxleSteerCon".
	/// </summary>
	public Slider GunsSlider, RoketsSlider, ShieldsSlider, axleSlider;
	#endregion

	#region Toggles
	public Toggle audioToggle, musicToggle, vibrationToggle, JoystickMode, PadMode;
	#endregion

	#region ShsieldsPanelsClass
	/// <summary>
	/// Status labels and prices for the three shields. BuyShield reads them, and Awake switches
	/// owned ones to the green "FREE" look.
	/// </summary>
	[System.Serializable]
	public class ShieldsPanelsClass{
		public Text Shield1;
		public int Shield1price;
		public Text Shield2;
		public int Shield2price;
		public Text Shield3;
		public int Shield3price;
	}
	public ShieldsPanelsClass ShieldsPanel;
	#endregion

	#region RoketsPanelsClass
	[System.Serializable]
	public class RoketsPanelsClass{
		public Text Roket1;
		public int Roket1price;
		public Text Roket2;
		public int Roket2price;
		public Text Roket3;
		public int Roket3price;
	}
	#endregion

	#region GunsPanelsClass
	[System.Serializable]
	public class GunsPanelsClass{
		public Text Gun1;
		public int Gun1price;
		public Text Gun2;
		public int Gun2price;

		public Text Gun3;
		public int Gun3price;
	}
	/// <summary>
	/// RoketsPanel uses the gun panel type, so rocket labels and prices are read from its
	/// Gun1..Gun3 and Gun1price..Gun3price fields.
	/// </summary>
	public GunsPanelsClass GunsPanel, RoketsPanel;
	#endregion

	#region AmmoClasses
	/// <summary>
	/// Ammo prices, counts and labels. Awake overwrites all three counts from PlayerPrefs, so the
	/// count defaults here only hold until then.
	/// </summary>
	[System.Serializable]
	public class AmmoClass{
		public Text bulletsText;
		public int bulletPrice = 100;
		public int amountBullets = 300;
		public Text roketsText;
		public int roketPrice = 100;
		public int amountRokets = 0;
		public Text speedersText;
		public int speederPrice = 100;
		public int amountSpeeders = 0;
	}
	#endregion

	#region Buy Panels
	public BuyPanelClass buyPanelCar, buyPanelGuns, buyPanelRokets, buyPanelShields;
	#endregion

	#region Buttons
	public Button buyButton;
	#endregion

	public AmmoClass ammo;

	/// <summary>
	/// Index of the gun last passed to BuyGun. BuyGunActive reuses it when the confirm button is
	/// pressed.
	/// </summary>
	int CurrentBuyGun;
	/// <summary>
	/// True only during a confirm call. BuyGun, BuyRoket and BuyShield read it to skip the confirm
	/// panel, and each clears it on exit.
	/// </summary>
	bool activeBuy;

	/// <summary>
	/// Last indices passed to BuyRoket and BuyShield, reused by their confirm handlers.
	/// </summary>
	int CurrentBuyRoket;
	int CurrentBuyShield;

	public Animator screenEffect;
	public string packageName, publisherName;
	public string GameLinkFacebook;

	#region Buy/Active
	/// <summary>
	/// The first gun starts owned even before Awake reads "Gun1Active", so selecting it never
	/// charges.
	/// </summary>
	bool Gun1Active = true, Gun2Active, Gun3Active;
	#endregion

	#region Rokets Buy/Active
	bool Roket1Active, Roket2Active, Roket3Active;
	#endregion

	#region Active/Buy Shilds
	bool Shield1Active, Shield2Active, Shield3Active;
	#endregion

	/// <summary>
	/// Adds addMoney to the "MyMoney" funds through SIS.DBManager and does not touch myMoney.
	/// </summary>
	public void SetMoney(int addMoney){
		SIS.DBManager.IncreaseFunds("MyMoney", addMoney);
	}

	#region BuyGuns
	/// <summary>
	/// Confirm handler for guns. With activeBuy set, BuyGun goes straight to equipping and charging
	/// the gun chosen in the previous BuyGun call.
	/// </summary>
	public void BuyGunActive(){
		activeBuy = true;
		BuyGun (CurrentBuyGun);
	}
	/// <summary>
	/// Each case first requires enough funds or ownership. If the gun is unowned and the call is
	/// not a confirm, it fills and opens the gun buy panel without charging. If the gun is owned or
	/// the call is a confirm, it saves "CurrentGun" as 0, 1 or 2, shows only that gun on every car,
	/// moves the slider and marks the label, charging the price only the first time. Example: with
	/// funds 1000 and Gun2price 600, BuyGun(1) opens the panel, then BuyGunActive equips the gun
	/// and leaves 400. If funds are below the price of an unowned gun, NotEnoughMoney opens
	/// instead.
	/// </summary>
	public void BuyGun(int current){
		CurrentBuyGun = current;
		switch(current){
		case 0:
			if(SIS.DBManager.GetFunds("MyMoney") >= GunsPanel.Gun1price || Gun1Active){
				if(!Gun1Active && !activeBuy){
					buyPanelGuns.Name.text = "Shooter Low (Bullets)";
					buyPanelGuns.Price.text = GunsPanel.Gun1price.ToString();
					GamePanels.BuyPanelGuns.gameObject.SetActive(true);
				}else{
					PlayerPrefs.SetInt("CurrentGun", 0);
					foreach(CarSetting cars in carSettings){
						cars.CarPower.Guns[0].gameObject.SetActive(true);
						cars.CarPower.Guns[1].gameObject.SetActive(false);
						cars.CarPower.Guns[2].gameObject.SetActive(false);
					}
					GunsSlider.value = 0.33333f;
					GunsPanel.Gun1.text = "STATUS : FREE";
					GunsPanel.Gun1.color = Color.green;
					if(!Gun1Active){
						myMoney = SIS.DBManager.GetFunds("MyMoney");
						myMoney -= GunsPanel.Gun1price;
						PlayerPrefs.SetInt("Gun1Active", 1);
						SIS.DBManager.SetFunds("MyMoney", myMoney);
						Gun1Active = true;
					}
				}
			}else{
				GamePanels.NotEnoughMoney.gameObject.SetActive(true);
			}
			break;

			//gun 2
		case 1:
			if(SIS.DBManager.GetFunds("MyMoney") >= GunsPanel.Gun2price || Gun2Active){
				if(!Gun2Active && !activeBuy){
					buyPanelGuns.Name.text = "Shooter Medium (Bullets)";
					buyPanelGuns.Price.text = GunsPanel.Gun2price.ToString();
					GamePanels.BuyPanelGuns.gameObject.SetActive(true);
				}else{
					PlayerPrefs.SetInt("CurrentGun", 1);
					foreach(CarSetting cars in carSettings){
						cars.CarPower.Guns[0].gameObject.SetActive(false);
						cars.CarPower.Guns[1].gameObject.SetActive(true);
						cars.CarPower.Guns[2].gameObject.SetActive(false);
					}
					GunsSlider.value = 0.66666f;
					GunsPanel.Gun2.text = "STATUS : FREE";
					GunsPanel.Gun2.color = Color.green;
					if(!Gun2Active){
						myMoney = SIS.DBManager.GetFunds("MyMoney");
						myMoney -= GunsPanel.Gun2price;
						PlayerPrefs.SetInt("Gun2Active", 1);
						SIS.DBManager.SetFunds("MyMoney", myMoney);
						Gun2Active = true;
					}
				}
			}else{
				GamePanels.NotEnoughMoney.gameObject.SetActive(true);
			}
			break;
		case 2:
			if(SIS.DBManager.GetFunds("MyMoney") >= GunsPanel.Gun3price || Gun3Active){
				if(!Gun3Active && !activeBuy){
					buyPanelGuns.Name.text = "Shooter High (Bullets)";
					buyPanelGuns.Price.text = GunsPanel.Gun3price.ToString();
					GamePanels.BuyPanelGuns.gameObject.SetActive(true);
				}else{
					PlayerPrefs.SetInt("CurrentGun", 2);
					foreach(CarSetting cars in carSettings){
						cars.CarPower.Guns[0].gameObject.SetActive(false);
						cars.CarPower.Guns[1].gameObject.SetActive(false);
						cars.CarPower.Guns[2].gameObject.SetActive(true);
					}
					GunsSlider.value = 1f;
					GunsPanel.Gun3.text = "STATUS : FREE";
					GunsPanel.Gun3.color = Color.green;
					if(!Gun3Active){
						myMoney = SIS.DBManager.GetFunds("MyMoney");
						myMoney -= GunsPanel.Gun3price;
						PlayerPrefs.SetInt("Gun3Active", 1);
						SIS.DBManager.SetFunds("MyMoney", myMoney);
						Gun3Active = true;
					}
				}
			}else{
				GamePanels.NotEnoughMoney.gameObject.SetActive(true);
			}
			break;
		}
		// Cleared on every exit, so the next selection call opens the confirm panel again.
		activeBuy = false;
	}
	#endregion

	#region BuyRokets
	/// <summary>
	/// Confirm handler for rockets. It works like BuyGunActive, using CurrentBuyRoket.
	/// </summary>
	public void BuyRoketActive(){
		activeBuy = true;
		BuyRoket (CurrentBuyRoket);
	}
	/// <summary>
	/// Same flow as BuyGun, but prices come from RoketsPanel. "CurrentRoket" is stored 1-based (1
	/// to 3), which is the range Awake's rocket switch expects.
	/// </summary>
	public void BuyRoket(int current){
		CurrentBuyRoket = current;
		switch(current){
		case 0:
			if(SIS.DBManager.GetFunds("MyMoney") >= RoketsPanel.Gun1price || Roket1Active){
				if(!Roket1Active && !activeBuy){
					buyPanelRokets.Name.text = "Shooter Low (Rokets)";
					buyPanelRokets.Price.text = RoketsPanel.Gun1price.ToString();
					GamePanels.BuyPanelRokets.gameObject.SetActive(true);
				}else{
					PlayerPrefs.SetInt("CurrentRoket", 1);
					foreach(CarSetting cars in carSettings){
						cars.CarPower.Rokets[0].gameObject.SetActive(true);
						cars.CarPower.Rokets[1].gameObject.SetActive(false);
						cars.CarPower.Rokets[2].gameObject.SetActive(false);
					}
					RoketsSlider.value = 0.33333f;
					RoketsPanel.Gun1.text = "STATUS : FREE";
					RoketsPanel.Gun1.color = Color.green;
					if(!Roket1Active){
						myMoney = SIS.DBManager.GetFunds("MyMoney");
						myMoney -= RoketsPanel.Gun1price;
						PlayerPrefs.SetInt("Roket1Active", 1);
						SIS.DBManager.SetFunds("MyMoney", myMoney);
						Roket1Active = true;
					}
				}
			}else{
				GamePanels.NotEnoughMoney.gameObject.SetActive(true);
			}
			break;

			//roket 2
		case 1:
			if(SIS.DBManager.GetFunds("MyMoney") >= RoketsPanel.Gun2price || Roket2Active){
				if(!Roket2Active && !activeBuy){
					buyPanelRokets.Name.text = "Shooter Medium (Rokets)";
					buyPanelRokets.Price.text = RoketsPanel.Gun2price.ToString();
					GamePanels.BuyPanelRokets.gameObject.SetActive(true);
				}else{
					PlayerPrefs.SetInt("CurrentRoket", 2);
					foreach(CarSetting cars in carSettings){
						cars.CarPower.Rokets[0].gameObject.SetActive(false);
						cars.CarPower.Rokets[1].gameObject.SetActive(true);
						cars.CarPower.Rokets[2].gameObject.SetActive(false);
					}
					RoketsSlider.value = 0.66666f;
					RoketsPanel.Gun2.text = "STATUS : FREE";
					RoketsPanel.Gun2.color = Color.green;
					if(!Roket2Active){
						myMoney = SIS.DBManager.GetFunds("MyMoney");
						myMoney -= RoketsPanel.Gun2price;
						PlayerPrefs.SetInt("Roket2Active", 1);
						SIS.DBManager.SetFunds("MyMoney", myMoney);
						Roket2Active = true;
					}
				}
			}else{
				GamePanels.NotEnoughMoney.gameObject.SetActive(true);
			}
			break;
			//roket 3
		case 2:
			if(SIS.DBManager.GetFunds("MyMoney") >= RoketsPanel.Gun3price || Roket3Active){
				if(!Roket3Active && !activeBuy){
					buyPanelRokets.Name.text = "Shooter High (Rokets)";
					buyPanelRokets.Price.text = RoketsPanel.Gun3price.ToString();
					GamePanels.BuyPanelRokets.gameObject.SetActive(true);
				}else{
					PlayerPrefs.SetInt("CurrentRoket", 3);
					foreach(CarSetting cars in carSettings){
						cars.CarPower.Rokets[0].gameObject.SetActive(false);
						cars.CarPower.Rokets[1].gameObject.SetActive(false);
						cars.CarPower.Rokets[2].gameObject.SetActive(true);
					}
					RoketsSlider.value = 1f;
					RoketsPanel.Gun3.text = "STATUS : FREE";
					RoketsPanel.Gun3.color = Color.green;
					if(!Roket3Active){
						myMoney = SIS.DBManager.GetFunds("MyMoney");
						myMoney -= RoketsPanel.Gun3price;
						PlayerPrefs.SetInt("Roket3Active", 1);
						SIS.DBManager.SetFunds("MyMoney", myMoney);
						Roket3Active = true;
					}
				}
			}else{
				GamePanels.NotEnoughMoney.gameObject.SetActive(true);
			}
			break;
		}
		activeBuy = false;
	}
	#endregion

	#region BuySheild
	/// <summary>
	/// Confirm handler for shields. It works like BuyGunActive, using CurrentBuyShield.
	/// </summary>
	public void BuyShieldActive(){
		activeBuy = true;
		BuyShield (CurrentBuyShield);
	}
	/// <summary>
	/// Same flow as BuyGun, but shields have no per-car objects. Equipping only stores
	/// "CurrentShield" as 1 to 3, moves ShieldsSlider and updates the label.
	/// </summary>
	public void BuyShield(int current){
		CurrentBuyShield = current;
		switch(current){
		case 0:
			if(SIS.DBManager.GetFunds("MyMoney") >= ShieldsPanel.Shield1price || Shield1Active){
				if(!Shield1Active && !activeBuy){
					buyPanelShields.Name.text = "Shield Low";
					buyPanelShields.Price.text = ShieldsPanel.Shield1price.ToString();
					GamePanels.BuyPanelShield.gameObject.SetActive(true);
				}else{
					PlayerPrefs.SetInt("CurrentShield", 1);
					ShieldsSlider.value = 0.33333f;
					ShieldsPanel.Shield1.text = "STATUS : FREE";
					ShieldsPanel.Shield1.color = Color.green;
					if(!Shield1Active){
						myMoney = SIS.DBManager.GetFunds("MyMoney");
						myMoney -= ShieldsPanel.Shield1price;
						PlayerPrefs.SetInt("Shield1Active", 1);
						SIS.DBManager.SetFunds("MyMoney", myMoney);
						Shield1Active = true;
					}
				}
			}else{
				GamePanels.NotEnoughMoney.gameObject.SetActive(true);
			}
			break;

			//shield 2
		case 1:
			if(SIS.DBManager.GetFunds("MyMoney") >= ShieldsPanel.Shield2price || Shield2Active){
				if(!Shield2Active && !activeBuy){
					buyPanelShields.Name.text = "Shield Medium";
					buyPanelShields.Price.text = ShieldsPanel.Shield2price.ToString();
					GamePanels.BuyPanelShield.gameObject.SetActive(true);
				}else{
					PlayerPrefs.SetInt("CurrentShield", 2);
					ShieldsSlider.value = 0.66666f;
					ShieldsPanel.Shield2.text = "STATUS : FREE";
					ShieldsPanel.Shield2.color = Color.green;
					if(!Shield2Active){
						myMoney = SIS.DBManager.GetFunds("MyMoney");
						myMoney -= ShieldsPanel.Shield2price;
						PlayerPrefs.SetInt("Shield2Active", 1);
						SIS.DBManager.SetFunds("MyMoney", myMoney);
						Shield2Active = true;
					}
				}
			}else{
				GamePanels.NotEnoughMoney.gameObject.SetActive(true);
			}
			break;
			//shield 3
		case 2:
			if(SIS.DBManager.GetFunds("MyMoney") >= ShieldsPanel.Shield3price || Shield3Active){
				if(!Shield3Active && !activeBuy){
					buyPanelShields.Name.text = "Shield High";
					buyPanelShields.Price.text = ShieldsPanel.Shield3price.ToString();
					GamePanels.BuyPanelShield.gameObject.SetActive(true);
				}else{
					PlayerPrefs.SetInt("CurrentShield", 3);
					ShieldsSlider.value = 1f;
					ShieldsPanel.Shield3.text = "STATUS : FREE";
					ShieldsPanel.Shield3.color = Color.green;
					if(!Shield3Active){
						myMoney = SIS.DBManager.GetFunds("MyMoney");
						myMoney -= ShieldsPanel.Shield3price;
						PlayerPrefs.SetInt("Shield3Active", 1);
						SIS.DBManager.SetFunds("MyMoney", myMoney);
						Shield3Active = true;
					}
				}
			}else{
				GamePanels.NotEnoughMoney.gameObject.SetActive(true);
			}
			break;
		}
		activeBuy = false;
	}
	#endregion

	#region Ammos
	/// <summary>
	/// Adds 200 bullets per purchase, up to a cap of 999, for bulletPrice each. Example: 900
	/// bullets become 1100, are clamped to 999, and the full price is still charged. At the cap
	/// neither branch runs, so nothing is charged and no panel opens. The label is refreshed either
	/// way: red at 0 or below, yellow below the cap, green at 999.
	/// </summary>
	public void BuyBullets(){
		if(ammo.amountBullets < 999 && SIS.DBManager.GetFunds("MyMoney") >= ammo.bulletPrice){
			ammo.amountBullets += 200;
			ammo.amountBullets = Mathf.Clamp(ammo.amountBullets, 0, 999);
			myMoney = SIS.DBManager.GetFunds("MyMoney");
			myMoney -= ammo.bulletPrice;
			SIS.DBManager.SetFunds("MyMoney", myMoney);
			PlayerPrefs.SetInt("CurrentBullets", ammo.amountBullets);
		} else if(SIS.DBManager.GetFunds("MyMoney") < ammo.bulletPrice && ammo.amountBullets < 999){
			GamePanels.NotEnoughMoney.gameObject.SetActive(true);
		}
		ammo.bulletsText.text = ammo.amountBullets.ToString();
		if(ammo.amountBullets <= 0){
			ammo.bulletsText.color = Color.red;
		}else if(ammo.amountBullets < 999){
			ammo.bulletsText.color = Color.yellow;
		}else if(ammo.amountBullets == 999){
			ammo.bulletsText.color = Color.green;
		}
	}
	/// <summary>
	/// Same as BuyBullets with 50 rockets per purchase and a cap of 200. Example: 180 becomes 230
	/// and is clamped to 200.
	/// </summary>
	public void BuyRokets(){
		if(ammo.amountRokets < 200 && SIS.DBManager.GetFunds("MyMoney") >= ammo.roketPrice){						
			ammo.amountRokets += 50;
			ammo.amountRokets = Mathf.Clamp(ammo.amountRokets, 0, 200);
			myMoney = SIS.DBManager.GetFunds("MyMoney");
			myMoney -= ammo.roketPrice;
			SIS.DBManager.SetFunds("MyMoney", myMoney);
			PlayerPrefs.SetInt("CurrentRokets", ammo.amountRokets);
		} else if(SIS.DBManager.GetFunds("MyMoney") < ammo.roketPrice && ammo.amountRokets  < 200){
			GamePanels.NotEnoughMoney.gameObject.SetActive(true);
		}
		ammo.roketsText.text = ammo.amountRokets.ToString();
		if(ammo.amountRokets <= 0){
			ammo.roketsText.color = Color.red;
		}else if(ammo.amountRokets < 200){
			ammo.roketsText.color = Color.yellow;
		}else if(ammo.amountRokets == 200){
			ammo.roketsText.color = Color.green;
		}
	}
	/// <summary>
	/// Same as BuyBullets with 50 speeders per purchase and a cap of 150. Example: 120 becomes 170
	/// and is clamped to 150.
	/// </summary>
	public void BuySpeeders(){
		if(ammo.amountSpeeders < 150 && SIS.DBManager.GetFunds("MyMoney") >= ammo.speederPrice){
			ammo.amountSpeeders += 50;
			ammo.amountSpeeders = Mathf.Clamp(ammo.amountSpeeders, 0, 150);
			myMoney = SIS.DBManager.GetFunds("MyMoney");
			myMoney -= ammo.speederPrice;
			SIS.DBManager.SetFunds("MyMoney", myMoney);
			PlayerPrefs.SetInt("CurrentSpeeders", ammo.amountSpeeders);
		} else if(SIS.DBManager.GetFunds("MyMoney") < ammo.speederPrice && ammo.amountSpeeders < 150){
			GamePanels.NotEnoughMoney.gameObject.SetActive(true);
		}
		ammo.speedersText.text = ammo.amountSpeeders.ToString();
		if(ammo.amountSpeeders <= 0){
			ammo.speedersText.color = Color.red;
		}else if(ammo.amountSpeeders < 150){
			ammo.speedersText.color = Color.yellow;
		}else if(ammo.amountSpeeders == 150){
			ammo.speedersText.color = Color.green;
		}
	}
	#endregion

	/// <summary>
	/// Writes "ControlMode" only when the toggle turns on. Turning it off leaves the saved mode
	/// unchanged.
	/// </summary>
	public void ControlModeJoystick(Toggle value){
		if(value.isOn){
			PlayerPrefs.SetString("ControlMode", "Joystick");
		}
	}

	/// <summary>
	/// Saves the slider value. Awake treats a stored 0 as unset and replaces it with 1.
	/// </summary>
	public void EditAxleSteer(){
		PlayerPrefs.SetFloat ("AxleSteerCon", axleSlider.value);
	}
	public void ControlModePad(Toggle value){
		if(value.isOn){
			PlayerPrefs.SetString("ControlMode", "Pad");
		}
	}
	public void ShareOnFacebook(){
		Application.OpenURL(GameLinkFacebook);
	}
	/// <summary>
	/// Only toggles the Settings transform. CurrentPanel never shows or hides it.
	/// </summary>
	public void SettingActive(bool activePanel){
			GamePanels.Settings.gameObject.SetActive(activePanel);
	}
	public void ClickRateButton(){
		Application.OpenURL("market://details?id=" + packageName);
	}
	public void ClickMoreButton(){
		Application.OpenURL("market://search?q=pub:" + publisherName);
	}
	public void ClickExitButton(){
		Application.Quit();
	}
	/// <summary>
	/// Before switching screens, compares DefCarNumber with the saved "CurrentCar" and, if they
	/// differ, shows the saved car and hides the others. FixedUpdate only saves owned cars, so
	/// browsing to an unbought car and then changing screens brings the display back to the last
	/// owned car. It then shows MainMenu, CarGarage or LevelChooser by ePanels value; SettingsPan
	/// hides all three.
	/// </summary>
	public void CurrentPanel(int Panel){
		activePanel = (ePanels)Panel;
		if(DefCarNumber != PlayerPrefs.GetInt("CurrentCar")){
			DefCarNumber = PlayerPrefs.GetInt("CurrentCar");
			foreach (CarSetting cars in carSettings) {
				if(cars == carSettings[DefCarNumber]){
					cars.Car.gameObject.SetActive(true);
					DefCar = cars;
				}else{
					cars.Car.gameObject.SetActive(false);
				}
			}
		}
		switch (activePanel) {
			case ePanels.MenuPan:
				GamePanels.MainMenu.gameObject.SetActive(true);
				GamePanels.CarGarage.gameObject.SetActive(false);
				GamePanels.LevelChooser.gameObject.SetActive(false);

				CarPosition = new Vector3(-6f, 0.3f, 6.5f);
				break;
			case ePanels.SettingsPan:
				GamePanels.MainMenu.gameObject.SetActive(false);
				GamePanels.CarGarage.gameObject.SetActive(false);
				GamePanels.LevelChooser.gameObject.SetActive(false);

				CarPosition = new Vector3(-6f, 0.3f, 6.5f);
			break;
			case ePanels.CarGaragePan:
				GamePanels.MainMenu.gameObject.SetActive(false);
				GamePanels.CarGarage.gameObject.SetActive(true);
				GamePanels.LevelChooser.gameObject.SetActive(false);
				CarPosition = new Vector3(-6f, 0.3f, 6.5f);
			break;
			case ePanels.LevelsPan:
				GamePanels.MainMenu.gameObject.SetActive(false);
				GamePanels.CarGarage.gameObject.SetActive(false);
				GamePanels.LevelChooser.gameObject.SetActive(true);
				CarPosition = new Vector3(-6f, 0.3f, 6.5f);
			break;
		}
	}
	#region Car
	/// <summary>
	/// Charges the price of the car at DefCarNumber only when funds cover it and the car is not yet
	/// owned. Otherwise NotEnoughMoney opens, including when the car is already owned. A balance of
	/// zero or less after the charge is stored as 1: funds 20000 minus price 20000 is saved as 1.
	/// FixedUpdate then sees Bought and saves the car as current.
	/// </summary>
	public void BuyCar(){
		if(SIS.DBManager.GetFunds("MyMoney") >= carSettings[DefCarNumber].price && !carSettings[DefCarNumber].Bought){
			PlayerPrefs.SetInt("BoughtCar"+ DefCarNumber.ToString() , 1);
			myMoney = SIS.DBManager.GetFunds("MyMoney");
			myMoney -= carSettings[DefCarNumber].price;
			if(myMoney <= 0){
				myMoney = 1;
			}
			SIS.DBManager.SetFunds("MyMoney", myMoney);
			carSettings[DefCarNumber].Bought = true;
		}else{
			GamePanels.NotEnoughMoney.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Mathf.Repeat wraps the index into 0..Length-1: with 4 cars, index 3 plus one becomes 0. Only
	/// that car's object is then shown, and DefCar follows it.
	/// </summary>
	public void NextCar(){
		DefCarNumber++;
		DefCarNumber = (int)Mathf.Repeat (DefCarNumber , carSettings.Length);
		foreach (CarSetting cars in carSettings) {
			if(cars == carSettings[DefCarNumber]){
				cars.Car.gameObject.SetActive(true);
				DefCar = cars;
			}else{
				cars.Car.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Steps back with the same wrap, so with 4 cars index 0 minus one becomes 3.
	/// </summary>
	public void BackCar(){
		DefCarNumber--;
		DefCarNumber = (int)Mathf.Repeat (DefCarNumber , carSettings.Length);
		foreach (CarSetting cars in carSettings) {
			if(cars == carSettings[DefCarNumber]){
				cars.Car.gameObject.SetActive(true);
				DefCar = cars;
			}else{
				cars.Car.gameObject.SetActive(false);
			}
		}
	}
	#endregion

	/// <summary>
	/// quality is 1-based: the pref stores quality and Unity gets level quality-1. Passing 3 saves
	/// 3 and applies level 2, and Awake reads the pref back the same way.
	/// </summary>
	public void QualitySetting(int quality){
		QualitySettings.SetQualityLevel(quality-1, true);
		PlayerPrefs.SetInt("QualitySettings", quality);
	}
	#region Settings
	/// <summary>
	/// "AudioActive" is inverted: 0 means sound on (volume 1) and 1 means muted. A missing key
	/// reads as 0, so sound starts on.
	/// </summary>
	public void DisableAudioButton(Toggle toggle){
		if(toggle.isOn){
			AudioListener.volume = 1;
			PlayerPrefs.SetInt("AudioActive", 0);
		}else{
			AudioListener.volume = 0;
			PlayerPrefs.SetInt("AudioActive", 1);
		}
	}
	/// <summary>
	/// Uses the same inverted convention for "MusicActive", muting this object's AudioSource.
	/// </summary>
	public void DisableMusicButton(Toggle toggle){
		if(toggle.isOn){
			GetComponent<AudioSource>().mute = false;
			PlayerPrefs.SetInt("MusicActive", 0);
		}else{
			GetComponent<AudioSource>().mute = true;
			PlayerPrefs.SetInt("MusicActive", 1);
		}
	}

	/// <summary>
	/// Unlike audio and music, "VibrationActive" uses 1 for on and 0 for off.
	/// </summary>
	public void DisableVibration(Toggle toggle){
		if(toggle.isOn){
			PlayerPrefs.SetInt("VibrationActive", 1);
		}else{
			PlayerPrefs.SetInt("VibrationActive", 0);
		}
	}
	/// <summary>
	/// Clears the Google Play default account and achievements, deletes all PlayerPrefs, destroys
	/// the GameObject of the SIS.DBManager instance, then loads scene 0.
	/// </summary>
	public void EraseSave(){
		GooglePlusAPI.Instance.ClearDefaultAccount();
		GooglePlayManager.Instance.ResetAllAchievements();
		PlayerPrefs.DeleteAll();
		Destroy(SIS.DBManager.GetInstance().gameObject);
		DefCarNumber = 0;
		SceneManager.LoadScene(0);
	}
	#endregion
	/// <summary>
	/// Swaps the screen effect animator to the controller loaded from Resources, then waits before
	/// loading the level.
	/// </summary>
	public void Race(){
		screenEffect.runtimeAnimatorController = Resources.Load("ScreenEffectClosed") as RuntimeAnimatorController;
		StartCoroutine(LoadLevelGame(1.5f));
	}
	/// <summary>
	/// Waits in scaled time, which is why Awake resets Time.timeScale to 1. The scene index is the
	/// level number plus one, so level 0 loads scene 1.
	/// </summary>
	IEnumerator LoadLevelGame(float waitTime){
		yield return new WaitForSeconds(waitTime);
		SceneManager.LoadScene(currentLevelNumber+1);
	}
	int currentLevelNumber;
	/// <summary>
	/// Highlights the button at index current and saves it as "CurrentLevelNumber". An index
	/// outside levelSettings turns every button white and changes neither the field nor the pref.
	/// </summary>
	public void currentLevel(int current){
		for (int i = 0; i < levelSettings.Length; i++){
			if(i == current){
				currentLevelNumber = current;
				levelSettings[i].panel.GetComponent<Image>().color = Color.green;
				PlayerPrefs.SetInt("CurrentLevelNumber", currentLevelNumber);
			}else{
				levelSettings[i].panel.GetComponent<Image>().color = Color.white;
			}
		}
	}
	[HideInInspector]
	public Rect healthBarRect;
	//Setting my gun
	void Awake(){

		// LoadLevelGame waits in scaled time and would never finish at a scale of 0, so time is
		// reset to normal speed here.
		Time.timeScale = 1;
		bestLevel.text = PlayerPrefs.GetInt("GameBestLevel").ToString();
		// Checking Bought...
		if(PlayerPrefs.GetInt("Gun1Active") == 1){
			// Ownership flags are restored from PlayerPrefs, so BuyGun does not charge again for
			// guns bought in earlier sessions.
			GunsPanel.Gun1.text = "STATUS : FREE";
			GunsPanel.Gun1.color = Color.green;
			Gun1Active = true;
		}
		if(PlayerPrefs.GetInt("Gun2Active") == 1){
			GunsPanel.Gun2.text = "STATUS : FREE";
			GunsPanel.Gun2.color = Color.green;
			Gun2Active = true;
		}
		if(PlayerPrefs.GetInt("Gun3Active") == 1){
			GunsPanel.Gun3.text = "STATUS : FREE";
			GunsPanel.Gun3.color = Color.green;
			Gun3Active = true;
		}
		//Setting Current Gun
		switch(PlayerPrefs.GetInt("CurrentGun")){
		case  0:
			// "CurrentGun" uses 0 to 2, and a missing key reads as 0, so the first gun is equipped
			// by default.
			GunsSlider.value = 0.33333f;
			foreach (CarSetting cars in carSettings) {
					cars.CarPower.Guns[0].gameObject.SetActive(true);
					cars.CarPower.Guns[1].gameObject.SetActive(false);
					cars.CarPower.Guns[2].gameObject.SetActive(false);
			}
			break;
			//2

		case 1:
			GunsSlider.value = 0.66666f;
			foreach (CarSetting cars in carSettings) {
					cars.CarPower.Guns[0].gameObject.SetActive(false);
					cars.CarPower.Guns[1].gameObject.SetActive(true);
					cars.CarPower.Guns[2].gameObject.SetActive(false);
			}
			break;
			//3
		case 2:
			GunsSlider.value = 1f;
			foreach (CarSetting cars in carSettings) {
					cars.CarPower.Guns[0].gameObject.SetActive(false);
					cars.CarPower.Guns[1].gameObject.SetActive(false);
					cars.CarPower.Guns[2].gameObject.SetActive(true);
			}
			break;
		}

		// Checking Bought Roket..

		if(PlayerPrefs.GetInt("Roket1Active") == 1){
			RoketsPanel.Gun1.text = "STATUS : FREE";
			RoketsPanel.Gun1.color = Color.green;
			Roket1Active = true;
		}
		if(PlayerPrefs.GetInt("Roket2Active") == 1){
			RoketsPanel.Gun2.text = "STATUS : FREE";
			RoketsPanel.Gun2.color = Color.green;
			Roket2Active = true;
		}
		if(PlayerPrefs.GetInt("Roket3Active") == 1){
			RoketsPanel.Gun3.text = "STATUS : FREE";
			RoketsPanel.Gun3.color = Color.green;
			Roket3Active = true;
		}
		//Setting Current Roket

		switch(PlayerPrefs.GetInt("CurrentRoket")){
		case  1:
			// Rocket values are 1 to 3. A missing key reads as 0 and matches no case, so no rocket
			// object changes and the slider keeps its scene value.
			RoketsSlider.value = 0.33333f;
			foreach (CarSetting cars in carSettings) {
				cars.CarPower.Rokets[0].gameObject.SetActive(true);
				cars.CarPower.Rokets[1].gameObject.SetActive(false);
				cars.CarPower.Rokets[2].gameObject.SetActive(false);
			}
			break;
			//2
		case 2:
			RoketsSlider.value = 0.66666f;
			foreach (CarSetting cars in carSettings) {
				cars.CarPower.Rokets[0].gameObject.SetActive(false);
				cars.CarPower.Rokets[1].gameObject.SetActive(true);
				cars.CarPower.Rokets[2].gameObject.SetActive(false);
			}
			break;
		case 3:
			RoketsSlider.value = 1f;
			foreach (CarSetting cars in carSettings) {
				cars.CarPower.Rokets[0].gameObject.SetActive(false);
				cars.CarPower.Rokets[1].gameObject.SetActive(false);
				cars.CarPower.Rokets[2].gameObject.SetActive(true);
			}
			break;
		}

		// Checking Bought Shields..

		if(PlayerPrefs.GetInt("Shield1Active") == 1){
			ShieldsPanel.Shield1.text = "STATUS : FREE";
			ShieldsPanel.Shield1.color = Color.green;
			Shield1Active = true;
		}
		if(PlayerPrefs.GetInt("Shield2Active") == 1){
			ShieldsPanel.Shield2.text = "STATUS : FREE";
			ShieldsPanel.Shield2.color = Color.green;
			Shield2Active = true;
		}
		if(PlayerPrefs.GetInt("Shield3Active") == 1){
			ShieldsPanel.Shield3.text = "STATUS : FREE";
			ShieldsPanel.Shield3.color = Color.green;
			Shield3Active = true;
		}
		//Setting Current Shield
		switch(PlayerPrefs.GetInt("CurrentShield")){
		case  1:
			ShieldsSlider.value = 0.33333f;
			break;
			//2
		case 2:
			ShieldsSlider.value = 0.66666f;
			break;
		case 3:
			ShieldsSlider.value = 1f;
			break;
		}
		// Setting My Ammo
		if(PlayerPrefs.GetInt("300BulletsActive") == 0){
			// A missing "300BulletsActive" reads as 0, so the first launch grants 300 bullets
			// once; later launches keep the saved count.
			PlayerPrefs.SetInt("300BulletsActive", 1);
			PlayerPrefs.SetInt("CurrentBullets", 300);
		}
		// The labels use the same red, yellow and green thresholds as the Buy* methods.
		ammo.amountBullets = PlayerPrefs.GetInt("CurrentBullets");
		ammo.bulletsText.text = ammo.amountBullets.ToString();
		if(ammo.amountBullets <= 0){
			ammo.bulletsText.color = Color.red;
		}else if(ammo.amountBullets < 999){
			ammo.bulletsText.color = Color.yellow;
		}else if(ammo.amountBullets == 999){
			ammo.bulletsText.color = Color.green;
		}
		// Setting My Rokets
		ammo.amountRokets = PlayerPrefs.GetInt("CurrentRokets");
		ammo.roketsText.text = ammo.amountRokets.ToString();
		if(ammo.amountRokets <= 0){
			ammo.roketsText.color = Color.red;
		}else if(ammo.amountRokets < 200){
			ammo.roketsText.color = Color.yellow;
		}else if(ammo.amountRokets == 200){
			ammo.roketsText.color = Color.green;
		}
		// Setting My SpeedUps
		ammo.amountSpeeders = PlayerPrefs.GetInt("CurrentSpeeders");
		ammo.speedersText.text = ammo.amountSpeeders.ToString();
		if(ammo.amountSpeeders <= 0){
			ammo.speedersText.color = Color.red;
		}else if(ammo.amountSpeeders < 150){
			ammo.speedersText.color = Color.yellow;
		}else if(ammo.amountSpeeders == 150){
			ammo.speedersText.color = Color.green;
		}
		// Opens the main menu screen, and re-syncs the shown car if DefCarNumber differs from the
		// saved "CurrentCar".
		CurrentPanel(0);
		#region axle steer
		// A stored 0 counts as no value, so both the slider and the pref are set to 1.
		if(PlayerPrefs.GetFloat("AxleSteerCon") == 0){
			axleSlider.value = 1;
			PlayerPrefs.SetFloat("AxleSteerCon", 1);
		}else{
			axleSlider.value = PlayerPrefs.GetFloat("AxleSteerCon");
		}
		#endregion
		#region QualitySettings
		// 0 counts as unset. The default is stored as 3 and applied as level 2, matching
		// QualitySetting's 1-based storage.
		if(PlayerPrefs.GetInt("QualitySettings") == 0){
			PlayerPrefs.SetInt("QualitySettings", 3);
			QualitySettings.SetQualityLevel(2, true);
		}else{
			QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QualitySettings") -1, true);
		}
		#endregion
		// Re-selects the saved level so its button is highlighted again.
		currentLevelNumber = PlayerPrefs.GetInt("CurrentLevelNumber");
		currentLevel(currentLevelNumber);
		// "Pad" is used when the key is missing, and a stored empty string is rewritten as "Pad".
		string key = PlayerPrefs.GetString ("ControlMode", "Pad");
		if (key != null) {
			switch (key) {
				case "":
					PlayerPrefs.SetString("ControlMode", "Pad");
					JoystickMode.isOn = true;
					break;
				case "Joystick":
					PlayerPrefs.SetString("ControlMode", "Joystick");
					JoystickMode.isOn = true;
					break;
				case "Pad":
					PlayerPrefs.SetString("ControlMode", "Pad");
					PadMode.isOn = true;
					break;
			}
		}
		#region VibrationSettings
		// Writes back the value it read, so a missing key is saved as 0 and the toggle starts off.
		// Other values match no case.
		switch(PlayerPrefs.GetInt ("VibrationActive", 0)){
		case 0:
			PlayerPrefs.SetInt("VibrationActive", 0);
			vibrationToggle.isOn = false;
			break;
		case 1:
			PlayerPrefs.SetInt("VibrationActive", 1);
			vibrationToggle.isOn = true;
			break;
		}
		#endregion

		/* Setting Car */
		PlayerPrefs.SetInt ("BoughtCar0", 1);
		#region AudioSettings
		if(PlayerPrefs.GetInt("AudioActive") == 0){
			audioToggle.isOn = true;
			AudioListener.volume = 1;
		}else{
			audioToggle.isOn = false;
			AudioListener.volume = 0;
		}
		if(PlayerPrefs.GetInt("MusicActive") == 0){
			musicToggle.isOn = true;
			GetComponent<AudioSource>().mute = false;
		}else{
			musicToggle.isOn = false;
			GetComponent<AudioSource>().mute = true;
		}
		#endregion
		// Reads the saved car. FixedUpdate rewrites this key whenever the shown car is owned.
		DefCarNumber = PlayerPrefs.GetInt("CurrentCar");
		DefCar = carSettings[DefCarNumber];

		#region Bought Cars
		// i advances alongside the foreach, so each car lines up with its "BoughtCar<i>" key. Car
		// 0 was marked owned just above, so it always shows as bought.
		int i = 0;
		foreach (CarSetting current in carSettings) {

			if(PlayerPrefs.GetInt("BoughtCar" + i.ToString()) == 1){
				current.Bought = true;
			}
			if(current == carSettings[DefCarNumber]){
				current.Car.gameObject.SetActive(true);
				DefCar = current;
			}else{
				current.Car.gameObject.SetActive(false);
			}
			i++;
		}
		#endregion
		GetComponent<AudioListener>().enabled = true;
	}

	/// <summary>
	/// Tints the high score button with the logged-in colour on success and the logged-out colour
	/// otherwise. The code is logged in both cases.
	/// </summary>
	private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
	{
		if(result.IsSuccess)
		{
			HighScoreButton.GetComponent<Image>().color = HighScoreButtonColorLoggedIn;
		}
		else
		{
			HighScoreButton.GetComponent<Image>().color = HighScoreButtonColorLoggedOut;
		}
		Debug.Log("Cnnection failed with code: " + result.code);
	}

	// Use this for initialization
	void Start () {
		// Subscribes once per menu load; later connection results all reach this handler.
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
	}

	/// <summary>
	/// Index into carSettings of the car on display. NextCar, BackCar, CurrentPanel and Awake
	/// change it; FixedUpdate and BuyCar read it.
	/// </summary>
	[HideInInspector] public int DefCarNumber;
	CarSetting DefCar;
	#region GooglePlayService
	public GameObject HighScoreButton;
	/// <summary>
	/// Vector4 converts to Color as (r, g, b, a): gold when logged in, white when logged out.
	/// </summary>
	Color HighScoreButtonColorLoggedIn = new Vector4(1f, 0.8f, 0f, 1f);
	Color HighScoreButtonColorLoggedOut = new Vector4(1f, 1f, 1f, 1f);
	/// <summary>
	/// True only in STATE_CONNECTED. Any other state, including one still connecting, counts as
	/// signed out.
	/// </summary>
	private bool HighScoreCheckBool()
	{
		bool isSignedIn = false;
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
		{
			isSignedIn = true;
		}
		Debug.Log("HighScoreCheckBool: " + isSignedIn);
		return isSignedIn;
	}
	/// <summary>
	/// When not signed in, starts a connection instead of showing leaderboards. The result arrives
	/// later through ActionConnectionResultReceived.
	/// </summary>
	public void HighScoreOpen()
	{
		if (HighScoreCheckBool())
		{
			ShowLeaderBoardAll();
		}
		else
		{
			LogOut(); //just to make sure that the button is unclicked
			LogIn();
		}
	}
	public void LogIn()
	{
		GooglePlayConnection.Instance.Connect();
	}
	public void LogOut()
	{
		GooglePlayConnection.Instance.Disconnect();
	}
	public void ShowLeaderBoardAll()
	{
		GooglePlayManager.Instance.ShowLeaderBoardsUI();
	}
	public void ShowLeaderBoardOne(string LEADERBOARD_ID)
	{
		GooglePlayManager.Instance.ShowLeaderBoardById(LEADERBOARD_ID);
	}
	public void SubmitScore(string LEADERBOARD_NAME, int score)
	{
		GooglePlayManager.Instance.SubmitScore(LEADERBOARD_NAME, score);
	}
	public void ShowAchievements()
	{
		GooglePlayManager.Instance.ShowAchievementsUI();
	}
	/// <summary>
	/// Each call advances the achievement by exactly one step.
	/// </summary>
	public void IncrementAchievement(string INCREMENTAL_ACHIEVEMENT_ID){
		GooglePlayManager.Instance.IncrementAchievementById(INCREMENTAL_ACHIEVEMENT_ID, 1);
	}
	#endregion

	/// <summary>
	/// Runs every physics step, so the labels and the "CurrentCar" pref follow browsing and
	/// purchases without extra calls. The money text falls back to "$" when no DBManager instance
	/// exists, as after EraseSave destroys it.
	/// </summary>
	void FixedUpdate(){

		if(SIS.DBManager.GetInstance() != null){
			myMoneyText.text = "$" + SIS.DBManager.GetFunds("MyMoney");
		}else{
			myMoneyText.text = "$";
		}
		// For an owned car, shows its name and "Bought", hides Buy and saves it as current. For an
		// unowned car, fills the name and price labels but disables them, prefills the car buy
		// panel and shows Buy.
		if(carSettings[DefCarNumber].Bought ){
			carNameText.text = carSettings[DefCarNumber].Name;
			carPriceText.text = "Bought";
			PlayerPrefs.SetInt("CurrentCar", DefCarNumber);
			carNameText.enabled = true;
			carPriceText.enabled = true;
			buyButton.gameObject.SetActive(false);
		}else{
			carNameText.text = carSettings[DefCarNumber].Name;
			carPriceText.text = "Score: " + carSettings[DefCarNumber].price.ToString();
			buyPanelCar.Name.text = carSettings[DefCarNumber].Name;
			buyPanelCar.Price.text = carSettings[DefCarNumber].price.ToString();
			carNameText.enabled = false;
			carPriceText.enabled = false;
			buyButton.gameObject.SetActive(true);
		}
	}
	Vector2 touchDeltaPosition;
	bool vertical, horizontal;
	private Vector2 startPos;
	// Update is called once per frame
	void Update () {
	}
}
