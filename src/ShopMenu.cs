/*
 * Runs a skin shop over values kept in ProtectedPrefs: ownership flags "Character1" to
 * "Character15", the chosen slot "Player" (one-based), the coin balance "Coins_paoku" and the
 * "Swords" count. Start seeds defaults on the first run, and Check applies the stored choice to
 * the models. The same component also runs with noMenu set, and there Check touches only the
 * in-game objects. While the shop is open, Update redraws the preview of slot numb whenever drawn
 * is cleared. The arrow, buy and select handlers change numb or the stored values and then clear
 * drawn. isMenuOff and Escape hand the models back to the stored choice through Check.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopMenu : MonoBehaviour 
{
	/// <summary>
	/// Shown or hidden together with rewardVideo1 by Update from GlobalValue.VideoAppear, and never
	/// touched when noMenu is set.
	/// </summary>
	public GameObject 		rewardVideo;
	public GameObject 		rewardVideo1;
	/// <summary>
	/// Start hides this window and shows rewardButton for the menu instance; no other method here
	/// changes either object.
	/// </summary>
	public GameObject 		rewardWindow;
	public Text 			rewardInfo;
	public GameObject 		rewardButton;
	/// <summary>
	/// True between isMenuOn and isMenuOff, and only then does Update draw the preview slot.
	/// </summary>
	private bool			isMenu = false;
	/// <summary>
	/// Indexed by zero-based slot. Check reads entries 0 to 14, so the array needs at least 15
	/// textures; the preview clamps numb to whatever length it has.
	/// </summary>
	public Texture2D[] 		skins  = null;
	/// <summary>
	/// Zero-based slot being browsed. Slot numb pairs with stored Player value numb + 1 and with
	/// key "Character" + (numb + 1). After lRow or rRow it can briefly leave the array range until
	/// Update clamps it.
	/// </summary>
	private int 			numb = 0;
	/// <summary>
	/// Receives the skin texture from Check and also from the shop preview in Update.
	/// </summary>
	public GameObject 		PlayerMesh;
	/// <summary>
	/// Only Check's menu branch sets this texture; the preview in Update does not.
	/// </summary>
	public GameObject 		PlayerMeshMenu;
	/// <summary>
	/// Check shows kruk and cap only for stored Player 8, and spectate only for Player 9; each then
	/// takes the same texture as the body.
	/// </summary>
	public GameObject 		kruk;
	public GameObject 		cap;
	public GameObject 		spectate;
	/// <summary>
	/// Menu counterparts of kruk, cap and spectate. The noMenu path never references them. Check
	/// sets them from the stored choice, and Update sets them from the browsed slot.
	/// </summary>
	public GameObject 		krukMenu;
	public GameObject 		capMenu;
	public GameObject 		spectMenu;
	/// <summary>
	/// One object used by both branches of Check and by the preview. It is shown for Player 13 and
	/// 15, which are slots 12 and 14.
	/// </summary>
	public GameObject 		hair;
	public Text				SkinName;
	/// <summary>
	/// Written only for unowned slots, so an owned slot leaves the previous price text in place
	/// while the buy button is hidden.
	/// </summary>
	public Text 			price;
	public Text 			selectButtonText;
	public GameObject 		buyBtn;
	public GameObject 		selectBtn;
	/// <summary>
	/// True once the current slot has been drawn. Update skips all preview work until lRow, rRow,
	/// BuyButton, SelectButton, isMenuOn or Escape clears it.
	/// </summary>
	private bool			drawn = false;
	/// <summary>
	/// Check shows this when the stored "Swords" value is 100 or more, so 99 hides it and 100 shows
	/// it.
	/// </summary>
	public GameObject 		sword;
	/// <summary>
	/// Set on the instance that has no shop objects. It makes Check skip the menu models, and it
	/// makes Start and Update leave the reward objects alone.
	/// </summary>
	public bool noMenu = false;

	/// <summary>
	/// Resets the browsing state first. Ownership defaults are seeded only when no "Player" key
	/// exists yet, and even then any Character key already present is kept.
	/// </summary>
	void Start()
	{
		isMenu = false;
		numb = 0;
		drawn = false;
		if (!ProtectedPrefs.HasKey ("Player"))
		{
			if (!ProtectedPrefs.HasKey ("Character1"))
			{
				// Slot 1 starts owned, so the default skin can be selected without a purchase;
				// slots 2 to 15 start at 0.
				ProtectedPrefs.SetInt ("Character1", 1);
			}
			if (!ProtectedPrefs.HasKey ("Character2"))
			{
				ProtectedPrefs.SetInt ("Character2", 0);		
			}
			if (!ProtectedPrefs.HasKey ("Character3"))
			{
				ProtectedPrefs.SetInt ("Character3", 0);			
			}
			if (!ProtectedPrefs.HasKey ("Character4"))
			{
				ProtectedPrefs.SetInt ("Character4", 0);			
			}
			if (!ProtectedPrefs.HasKey ("Character5"))
			{
				ProtectedPrefs.SetInt ("Character5", 0);				
			}
			if (!ProtectedPrefs.HasKey ("Character6"))
			{
				ProtectedPrefs.SetInt ("Character6", 0);			
			}
			if (!ProtectedPrefs.HasKey ("Character7"))
			{
				ProtectedPrefs.SetInt ("Character7", 0);			
			}
			if (!ProtectedPrefs.HasKey ("Character8"))
			{
				ProtectedPrefs.SetInt ("Character8", 0);			
			}
			if (!ProtectedPrefs.HasKey ("Character9"))
			{
				ProtectedPrefs.SetInt ("Character9", 0);			
			}
			if (!ProtectedPrefs.HasKey ("Character10"))
			{
				ProtectedPrefs.SetInt ("Character10", 0);			
			}
			if (!ProtectedPrefs.HasKey ("Character11"))
			{
				ProtectedPrefs.SetInt ("Character11", 0);		
			}
			if (!ProtectedPrefs.HasKey ("Character12"))
			{
				ProtectedPrefs.SetInt ("Character12", 0);
			}
			if (!ProtectedPrefs.HasKey ("Character13"))
			{
				ProtectedPrefs.SetInt ("Character13", 0);
			}
			if (!ProtectedPrefs.HasKey ("Character14"))
			{
				ProtectedPrefs.SetInt ("Character14", 0);
			}
			if (!ProtectedPrefs.HasKey ("Character15"))
			{
				ProtectedPrefs.SetInt ("Character15", 0);
			}
			// "Player" is written after the Character keys, and on later runs the outer check then
			// skips the whole block.
			if (!ProtectedPrefs.HasKey ("Player"))
			{
				ProtectedPrefs.SetInt("Player", 1);			
			}
		}

		// Runs after seeding, so on the first run Check already finds a stored "Player" of 1 and
		// applies skins[0].
		Check ();

		if (!noMenu)
		{
			rewardWindow.SetActive (false);
			rewardButton.SetActive (true);
		}
	
	}

	/// <summary>
	/// Applies the stored "Player" value to the models. Values 2 to 15 pick skins[value - 1], and
	/// any other value, 1 included, falls back to skins[0]. For example, Player 8 puts skins[7] on
	/// the body and shows kruk and cap with the same texture. The noMenu branch touches only
	/// PlayerMesh, the sword and the in-game extras. The other branch does the same and also
	/// mirrors everything onto PlayerMeshMenu and the menu extras.
	/// </summary>
	void Check()
	{
		if (noMenu) 
		{
			// Same threshold in both branches: a "Swords" value of 100 or more shows the sword.
			if (ProtectedPrefs.GetInt ("Swords") >= 100)
			{
				sword.SetActive (true);
			}
			else
			{
				sword.SetActive (false);
			}

			// Each branch also hides the extras it does not use, so moving from a skin with extras
			// to one without leaves none showing.
			if (ProtectedPrefs.GetInt ("Player") == 2)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [1];
				kruk.SetActive (false);
				cap.SetActive (false);
				hair.SetActive (false);
				spectate.SetActive (false);
			} 
			else if (ProtectedPrefs.GetInt ("Player") == 3)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [2];
				kruk.SetActive (false);
				cap.SetActive (false);
				hair.SetActive (false);
				spectate.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 4)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [3];
				kruk.SetActive (false);
				cap.SetActive (false);
				hair.SetActive (false);
				spectate.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 5)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [4];
				kruk.SetActive (false);
				cap.SetActive (false);
				hair.SetActive (false);
				spectate.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 6)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [5];
				kruk.SetActive (false);
				cap.SetActive (false);
				hair.SetActive (false);
				spectate.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 7)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [6];
				kruk.SetActive (false);
				cap.SetActive (false);
				hair.SetActive (false);
				spectate.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 8)
			{
				// Player 8 is the only value that shows kruk and cap, and both take the body's
				// texture.
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [7];
				kruk.SetActive (true);
				cap.SetActive (true);
				spectate.SetActive (false);
				hair.SetActive (false);
				kruk.GetComponent<Renderer>().material.mainTexture = skins[7];
				cap.GetComponent<Renderer>().material.mainTexture = skins[7];
			}
			else if (ProtectedPrefs.GetInt ("Player") == 9)
			{
				// Player 9 is the only value that shows spectate, textured with skins[8].
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [8];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (true);
				hair.SetActive (false);
				spectate.GetComponent<Renderer>().material.mainTexture = skins[8];
			}
			else if (ProtectedPrefs.GetInt ("Player") == 10)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [9];
				kruk.SetActive (false);
				cap.SetActive (false);
				hair.SetActive (false);
				spectate.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 11)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [10];
				kruk.SetActive (false);
				cap.SetActive (false);
				hair.SetActive (false);
				spectate.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 12)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [11];
				kruk.SetActive (false);
				cap.SetActive (false);
				hair.SetActive (false);
				spectate.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 13)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [12];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				// Player 13 and Player 15 both show hair, each with its own skin texture.
				hair.SetActive (true);
				hair.GetComponent<Renderer>().material.mainTexture = skins[12];
			}

			else if (ProtectedPrefs.GetInt ("Player") == 14)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [13];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				hair.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 15)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [14];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				hair.SetActive (true);
				hair.GetComponent<Renderer>().material.mainTexture = skins[14];
			}
			else
			{
				// Fallback for 1 and for every value outside 2 to 15.
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [0];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				hair.SetActive (false);
			}			
		}
		else
		{
			if (ProtectedPrefs.GetInt ("Swords") >= 100)
			{
				sword.SetActive (true);
			}
			else
			{
				sword.SetActive (false);
			}

			// Same mapping as the branch above, with each texture and extra mirrored onto
			// PlayerMeshMenu and the Menu objects. hair has no menu copy, so it is set once and
			// serves both.
			if (ProtectedPrefs.GetInt ("Player") == 2)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [1];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [1];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (false);
				hair.SetActive (false);
			} 
			else if (ProtectedPrefs.GetInt ("Player") == 3)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [2];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [2];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (false);
				hair.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 4)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [3];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [3];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (false);
				hair.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 5)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [4];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [4];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (false);
				hair.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 6)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [5];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [5];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (false);
				hair.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 7)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [6];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [6];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (false);
				hair.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 8)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [7];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [7];
				kruk.SetActive (true);
				cap.SetActive (true);
				spectate.SetActive (false);
				kruk.GetComponent<Renderer>().material.mainTexture = skins[7];
				cap.GetComponent<Renderer>().material.mainTexture = skins[7];
				krukMenu.SetActive (true);
				capMenu.SetActive (true);
				hair.SetActive (false);
				spectMenu.SetActive (false);
				krukMenu.GetComponent<Renderer>().material.mainTexture = skins[7];
				capMenu.GetComponent<Renderer>().material.mainTexture = skins[7];
			}
			else if (ProtectedPrefs.GetInt ("Player") == 9)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [8];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [8];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (true);
				spectate.GetComponent<Renderer>().material.mainTexture = skins[8];
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (true);
				hair.SetActive (false);
				spectMenu.GetComponent<Renderer>().material.mainTexture = skins[8];
			}
			else if (ProtectedPrefs.GetInt ("Player") == 10)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [9];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [9];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (false);
				hair.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 11)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [10];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [10];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (false);
				hair.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 12)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [11];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [11];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (false);
				hair.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 13)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [12];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [12];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				hair.SetActive (true);
				hair.GetComponent<Renderer>().material.mainTexture = skins[12];
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (false);
			}

			else if (ProtectedPrefs.GetInt ("Player") == 14)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [13];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [13];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				hair.SetActive (false);
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (false);
			}
			else if (ProtectedPrefs.GetInt ("Player") == 15)
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [14];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [14];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				hair.SetActive (true);
				hair.GetComponent<Renderer>().material.mainTexture = skins[14];
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (false);
			}
			else
			{
				PlayerMesh.GetComponent<Renderer> ().material.mainTexture = skins [0];
				PlayerMeshMenu.GetComponent<Renderer> ().material.mainTexture = skins [0];
				kruk.SetActive (false);
				cap.SetActive (false);
				spectate.SetActive (false);
				krukMenu.SetActive (false);
				capMenu.SetActive (false);
				spectMenu.SetActive (false);
				hair.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Runs every frame. The reward buttons follow the shared VideoAppear flag, and the shop
	/// preview redraws only when drawn is false.
	/// </summary>
	void Update()
	{
		// Only 1 and 0 change the reward buttons. Any other value leaves them as they were. The
		// in-game instance (noMenu) has no reward buttons.
		if (!noMenu && GlobalValue.VideoAppear == 1)
		{
			rewardVideo.SetActive (true);
			rewardVideo1.SetActive (true);
		}
		else if (!noMenu && GlobalValue.VideoAppear == 0)
		{
			rewardVideo.SetActive (false);
			rewardVideo1.SetActive (false);
		}

		// Back or Escape restores the stored skin on the models, so a browsed but unselected
		// preview is discarded. The open shop goes back to the stored slot, and clearing drawn
		// makes it redraw that slot and its labels too.
		if (Input.GetKey (KeyCode.Escape))
		{
			// GetKey is true on every frame the key is held, so this resets the models and the
			// slot repeatedly until the key is released.
			Check();
			// Turns the one-based stored choice back into a slot: Player 8 gives numb 7, and a
			// stored 1 gives 0.
			numb = ProtectedPrefs.GetInt ("Player") - 1;
			drawn = false;
		}

		if (isMenu)
		{
			if (drawn == false)
			{
				// The clamp stores its result back into numb. With 15 skins, rRow at slot 14 gives
				// 15 and this turns it back into 14, so repeated presses never run past either
				// end.
				if (numb<0)
				{
					numb=0;
				}
				if (numb>skins.Length-1)
				{
					numb=skins.Length-1;
				}
				// The preview draws on PlayerMesh, the same body Check sets, so leaving the shop
				// needs Check to put the stored skin back.
				PlayerMesh.GetComponent<Renderer>().material.mainTexture = skins[numb];

				// Cases 0 to 14 set the extras, the name text and the buy or select buttons. A
				// slot past 14 would get only the texture, and the other objects would keep their
				// last state.
				switch(numb)
				{
				case 0:
					SkinName.text = "";
					krukMenu.SetActive(false);
					hair.SetActive(false);
					capMenu.SetActive(false);
					spectMenu.SetActive(false);
					// Slot 0 has no price branch, so it switches the buttons only when
					// "Character1" is 1, which Start seeds.
					if (ProtectedPrefs.GetInt("Character1") ==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==1)
						{
							// Label used when the browsed slot is also the stored choice. Owned
							// slots that are not chosen get the other label below.
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					break;
				case 1:
					SkinName.text = "";
					krukMenu.SetActive(false);
					capMenu.SetActive(false);
					hair.SetActive(false);
					spectMenu.SetActive(false);
					// Owned slots hide buy and show select. Unowned slots show buy with the price
					// text for that slot.
					if (ProtectedPrefs.GetInt("Character2")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==2)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "1 000";
					}
					break;
				case 2:
					krukMenu.SetActive(false);
					capMenu.SetActive(false);
					hair.SetActive(false);
					spectMenu.SetActive(false);
					SkinName.text = "";
					if (ProtectedPrefs.GetInt("Character3")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==3)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "1 500";
					}
					break;
				case 3:
					SkinName.text = "";
					krukMenu.SetActive(false);
					hair.SetActive(false);
					capMenu.SetActive(false);
					spectMenu.SetActive(false);
					if (ProtectedPrefs.GetInt("Character4")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==4)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "2 000";
					}
					break;
				case 4:
					krukMenu.SetActive(false);
					capMenu.SetActive(false);
					hair.SetActive(false);
					spectMenu.SetActive(false);
					SkinName.text = "";
					if (ProtectedPrefs.GetInt("Character5")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==5)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "2 500";
					}
					break;
				case 5:
					krukMenu.SetActive(false);
					capMenu.SetActive(false);
					hair.SetActive(false);
					spectMenu.SetActive(false);
					SkinName.text = "";
					if (ProtectedPrefs.GetInt("Character6")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==6)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "3 000";
					}
					break;
				case 6:
					krukMenu.SetActive(false);
					capMenu.SetActive(false);
					hair.SetActive(false);
					spectMenu.SetActive(false);
					SkinName.text = "";
					if (ProtectedPrefs.GetInt("Character7")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==7)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "3 500";
					}
					break;
				case 7:
					// Slot 7 previews krukMenu and capMenu with its own texture, matching what
					// Check shows for Player 8.
					krukMenu.SetActive(true);
					capMenu.SetActive(true);
					hair.SetActive(false);
					spectMenu.SetActive(false);
					krukMenu.GetComponent<Renderer>().material.mainTexture = skins[7];
					capMenu.GetComponent<Renderer>().material.mainTexture = skins[7];
					SkinName.text = "";
					if (ProtectedPrefs.GetInt("Character8")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==8)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "4 000";
					}
					break;
				case 8:
					krukMenu.SetActive(false);
					capMenu.SetActive(false);
					hair.SetActive(false);
					// Slot 8 previews spectMenu with skins[8], matching Check for Player 9.
					spectMenu.SetActive(true);
					spectMenu.GetComponent<Renderer>().material.mainTexture = skins[8];
					SkinName.text = "";
					if (ProtectedPrefs.GetInt("Character9")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==9)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "4 500";
					}
					break;
				case 9:
					krukMenu.SetActive(false);
					capMenu.SetActive(false);
					hair.SetActive(false);
					spectMenu.SetActive(false);
					SkinName.text = "";
					if (ProtectedPrefs.GetInt("Character10")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==10)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "5 000";
					}
					break;
				case 10:
					krukMenu.SetActive(false);
					capMenu.SetActive(false);
					hair.SetActive(false);
					spectMenu.SetActive(false);
					SkinName.text = "";
					if (ProtectedPrefs.GetInt("Character11")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==11)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "5 500";
					}
					break;
				case 11:
					krukMenu.SetActive(false);
					capMenu.SetActive(false);
					hair.SetActive(false);
					spectMenu.SetActive(false);
					SkinName.text = "";
					if (ProtectedPrefs.GetInt("Character12")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==12)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "6 000";
					}
					break;
				case 12:
					krukMenu.SetActive(false);
					capMenu.SetActive(false);
					// This uses the shared hair object rather than a menu copy. Redrawing any slot
					// other than 12 or 14, or running Check, hides it again.
					hair.SetActive(true);
					spectMenu.SetActive(false);
					SkinName.text = "";
					hair.GetComponent<Renderer>().material.mainTexture = skins[12];
					if (ProtectedPrefs.GetInt("Character13")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==13)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "6 500";
					}
					break;
				case 13:
					krukMenu.SetActive(false);
					capMenu.SetActive(false);
					hair.SetActive(false);
					spectMenu.SetActive(false);
					SkinName.text = "";
					if (ProtectedPrefs.GetInt("Character14")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==14)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "7 000";
					}
					break;
				case 14:
					krukMenu.SetActive(false);
					capMenu.SetActive(false);
					hair.SetActive(true);
					spectMenu.SetActive(false);
					SkinName.text = "";
					hair.GetComponent<Renderer>().material.mainTexture = skins[14];
					if (ProtectedPrefs.GetInt("Character15")==1)
					{
						buyBtn.SetActive(false);
						selectBtn.SetActive(true);
						if (ProtectedPrefs.GetInt("Player")==15)
						{
							selectButtonText.text = "已选择";
						}
						else
						{
							selectButtonText.text = "选 择";
						}
					}
					else
					{
						buyBtn.SetActive(true);
						selectBtn.SetActive(false);
						price.text = "8 000";
					}
					break;
				}
				// Marks this slot as drawn, so the per-frame work stops until something clears the
				// flag again.
				drawn = true;
			}
		}

	}


	/// <summary>
	/// Moves the preview one slot left. The bound is enforced by the clamp in Update, and clearing
	/// drawn triggers the redraw.
	/// </summary>
	public void lRow()
	{
		numb=numb-1;
		drawn = false;
	}

	/// <summary>
	/// There is no upper bound here. Update clamps numb to skins.Length - 1 on the next frame, but
	/// only while the shop is open.
	/// </summary>
	public void rRow()
	{
		numb=numb+1;
		drawn = false;
	}

	/// <summary>
	/// Unlocks slot numb when "Coins_paoku" covers that slot's cost. It writes the ownership flag
	/// first and then the reduced balance. With 1200 coins at numb 1, 1200 &gt;= 1000 sets
	/// "Character2" to 1 and leaves 200, while at numb 2 nothing changes. With too few coins, or a
	/// numb outside 0 to 14, no stored value changes, but drawn is still cleared so the buttons
	/// redraw.
	/// </summary>
	public void BuyButton()
	{
		drawn = false;
		// Slot 0 costs nothing: any balance of 0 or more sets "Character1" and writes the balance
		// back unchanged.
		if (numb==0 && ProtectedPrefs.GetInt("Coins_paoku")>=0)		
		{
			ProtectedPrefs.SetInt("Character1", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku"));
		}
		else if (numb==1 && ProtectedPrefs.GetInt("Coins_paoku")>=1000)
		{
			ProtectedPrefs.SetInt("Character2", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-1000);		
		}
		else if (numb==2 && ProtectedPrefs.GetInt("Coins_paoku")>=1500)
		{
			ProtectedPrefs.SetInt("Character3", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-1500);			
		}
		else if (numb==3 && ProtectedPrefs.GetInt("Coins_paoku")>=2000)
		{
			ProtectedPrefs.SetInt("Character4", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-2000);			
		}
		else if (numb==4 && ProtectedPrefs.GetInt("Coins_paoku")>=2500)
		{
			ProtectedPrefs.SetInt("Character5", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-2500);			
		}
		else if (numb==5 && ProtectedPrefs.GetInt("Coins_paoku")>=3000)
		{
			ProtectedPrefs.SetInt("Character6", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-3000);			
		}
		else if (numb==6 && ProtectedPrefs.GetInt("Coins_paoku")>=4000)
		{
			ProtectedPrefs.SetInt("Character7", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-4000);			
		}
		else if (numb==7 && ProtectedPrefs.GetInt("Coins_paoku")>=4500)
		{
			ProtectedPrefs.SetInt("Character8", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-4500);			
		}
		else if (numb==8 && ProtectedPrefs.GetInt("Coins_paoku")>=5000)
		{
			ProtectedPrefs.SetInt("Character9", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-5000);			
		}
		else if (numb==9 && ProtectedPrefs.GetInt("Coins_paoku")>=5500)
		{
			ProtectedPrefs.SetInt("Character10", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-5500);			
		}
		else if (numb==10 && ProtectedPrefs.GetInt("Coins_paoku")>=6000)
		{
			ProtectedPrefs.SetInt("Character11", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-6000);			
		}
		else if (numb==11 && ProtectedPrefs.GetInt("Coins_paoku")>=150000)
		{
			ProtectedPrefs.SetInt("Character12", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-150000);			
		}
		else if (numb==12 && ProtectedPrefs.GetInt("Coins_paoku")>=6500)
		{
			ProtectedPrefs.SetInt("Character13", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-6500);			
		}
		else if (numb==13 && ProtectedPrefs.GetInt("Coins_paoku")>=7000)
		{
			ProtectedPrefs.SetInt("Character14", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-7000);			
		}
		else if (numb==14 && ProtectedPrefs.GetInt("Coins_paoku")>=8000)
		{
			ProtectedPrefs.SetInt("Character15", 1);
			ProtectedPrefs.SetInt("Coins_paoku", ProtectedPrefs.GetInt("Coins_paoku")-8000);			
		}

	}

	/// <summary>
	/// Stores numb + 1 as "Player" for numb 1 to 14, and stores 1 for numb 0 or any other value.
	/// Check later maps that value back to skins[numb]. This method does not call Check, so the
	/// mirrored menu body and extras keep the old choice until isMenuOff or Escape runs it.
	/// Clearing drawn redraws the select label for the new choice.
	/// </summary>
	public void SelectButton()
	{
		drawn = false;
		if (numb==1 )		
		{
			ProtectedPrefs.SetInt("Player", 2);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else if (numb==2 )
		{
			ProtectedPrefs.SetInt("Player", 3);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else if (numb==3 )
		{
			ProtectedPrefs.SetInt("Player", 4);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else if (numb==4 )
		{
			ProtectedPrefs.SetInt("Player", 5);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else if (numb==5 )
		{
			ProtectedPrefs.SetInt("Player", 6);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else if (numb==6 )
		{
			ProtectedPrefs.SetInt("Player", 7);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else if (numb==7)
		{
			ProtectedPrefs.SetInt("Player", 8);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else if (numb==8)
		{
			ProtectedPrefs.SetInt("Player", 9);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else if (numb==9)
		{
			ProtectedPrefs.SetInt("Player", 10);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else if (numb==10)
		{
			ProtectedPrefs.SetInt("Player", 11);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else if (numb==11)
		{
			ProtectedPrefs.SetInt("Player", 12);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else if (numb==12)
		{
			ProtectedPrefs.SetInt("Player", 13);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else if (numb==13)
		{
			ProtectedPrefs.SetInt("Player", 14);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else if (numb==14)
		{
			ProtectedPrefs.SetInt("Player", 15);
			selectBtn.GetComponent<Button>().IsActive();
		}
		else
		{
			ProtectedPrefs.SetInt("Player", 1);
			selectBtn.GetComponent<Button>().IsActive();
		}
	}

	/// <summary>
	/// Opening the shop starts drawing the preview. Clearing drawn makes the first frame draw the
	/// current slot, even if it was drawn before the shop was last closed.
	/// </summary>
	public void isMenuOn()
	{
		isMenu = true;
		drawn = false;
	}

	/// <summary>
	/// Stops preview redraws and puts the stored skin back on both bodies and on every extra. numb
	/// is kept, so the next isMenuOn resumes at the slot last browsed.
	/// </summary>
	public void isMenuOff()
	{
		isMenu = false;
		Check();
	}

	/// <summary>
	/// Looks up the Service_paoku component on the main camera on every call and passes it 10. This
	/// class shows or hides the reward buttons only through GlobalValue.VideoAppear in Update.
	/// </summary>
	public void RewardVideo()
	{
		Camera.main.GetComponent<Service_paoku>().CallVideo(10);
	}
}
