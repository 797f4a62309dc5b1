/*
 * Runs the character creator. It loads the saved gender, skin and hair from the level handler and
 * spawns a preview model from the matching prefab under PlayerPreviewBackground. As the player
 * clicks options it rebuilds or recolours that model, and each rebuild writes the choices back
 * through savePlayerPrefDetails. Saving opens mission select and destroys the preview, which
 * OnEnable rebuilds on the next visit.
 */
using UnityEngine;

public class UICreateCharacter : MonoBehaviour {
 public LevelHandler levelHandlerScript;
        string gender = "Male";
        public GameObject MalePrefab, FemalePrefab;
        public GameObject RenderTarget = null;
		public GameObject PlayerPreviewBackground = null;
        public float TimeBetweenIdleAnims;
		
        private int skinIndex = 0;
        private int hairIndex = 0;
        private GameObject PreviewModel;
		float nextAnimTime = 0f;
		bool updatedBall = false;
		
		TouchManager tm;


		void Awake()
		{
		if(tm == null)
		{
			tm = TouchManager.GetInstance();
		}
		// Prefs are loaded before CharGender, CharSkin and CharHair are read, so the creator opens
		// on the saved choices.
		levelHandlerScript.getPlayerPrefs();
		gender = levelHandlerScript.CharGender;
		skinIndex = levelHandlerScript.CharSkin;
		hairIndex = levelHandlerScript.CharHair;
		
		//create a character model
			CreateCharacter();
			nextAnimTime = Time.realtimeSinceStartup + TimeBetweenIdleAnims;
		
		}
		
		void OnEnable()
		{
		// Saving destroys the preview, so a later visit builds it again (CreateCharacter updates the ball too).
		if (PreviewModel == null)
			CreateCharacter();
		else
			updateBall();
		//select active playerprefs
		SelectButtons();
		}


/* Select what options are already selected from PlayerPrefs */
void SelectButtons() {
	
	//select the gender toggle
	transform.FindChild("select_gender/"
		+ (levelHandlerScript.CharGender == "Male" ? "maleBtn" : "femaleBtn"))
		.GetComponent<UIRadioBtn>().Value = true;
	
	//select the skincolor
	transform.FindChild("select_skin/skin"
		+ levelHandlerScript.CharSkin).GetComponent<UIRadioBtn>().Value = true;
	
	//select the haircolor
	transform.FindChild("selectHair/hair"
		+ levelHandlerScript.CharHair).GetComponent<UIRadioBtn>().Value = true;
	
}
		   
        void Update()
        {
		if(tm && tm.AndroidBackBtnPressed())
		{
			OnSaveClicked();
		}
		// Real time keeps the idle animation on schedule even when Time.timeScale is zero; the
		// default animation replays every TimeBetweenIdleAnims seconds.
		if (Time.realtimeSinceStartup > nextAnimTime)
		{
			nextAnimTime = Time.realtimeSinceStartup + TimeBetweenIdleAnims;
if (PreviewModel != null)
            PreviewModel.animation.Play();
			
			Debug.Log("Triggering Idle Anim - next time is "+nextAnimTime);
		}
		}
		
		
        public void OnGenderClicked( int index )
        {
		// Indexes other than 0 and 1 leave gender unchanged but still rebuild the model.
		switch(index) {
		case 0: gender = "Male"; break;
		case 1: gender = "Female"; break;
		}

                CreateCharacter();
        }

        public void OnSkinColourClicked( int index )
        {
		skinIndex = index;
		updateColours();
        }
		
	   public void OnHairColourClicked( int index )
        {
		hairIndex = index;
		updateColours();
        }


		
        public void OnSaveClicked()
        {
		UIPanelManager.instance.BringIn( "MissionSelect" );
		if (PreviewModel != null) {
			Destroy(PreviewModel);
		}

		levelHandlerScript.savePlayerPrefDetails();
		//if this was invoked during the 2nd play, deactivate the tutorial screen; Find sees it only while it is active
		GameObject tutorialScreen = GameObject.Find("TutorialScreen");
		if (tutorialScreen != null)
			tutorialScreen.active = false;
        }


        private void CreateCharacter()
        {
		if (PreviewModel != null) {
			Destroy (PreviewModel);
		}
			// Gender decides the prefab; skin and hair are applied afterwards by updateColours.
			PreviewModel = Instantiate((gender == "Male" ? MalePrefab : FemalePrefab)) as GameObject;

		levelHandlerScript.CharGender = gender;	// save character gender to levelhandler(doesn't save playerprefs)
		updatedBall = false;
                updateColours();
                updateBall();
		// Saves after every rebuild, so a gender change is stored even if the player never presses
		// save.
		levelHandlerScript.savePlayerPrefDetails();
        }

	void updateColours() {
	levelHandlerScript.CharSkin = skinIndex;
	levelHandlerScript.CharHair = hairIndex;
	levelHandlerScript.updatePlayerColours(PreviewModel);
	}

	void updateBall() {

		{
		Transform ball;
		// The ball material is loaded from Resources by the saved ChosenBall name; a model without
		// a ball/ballmesh child keeps its material.
		ball = PreviewModel.transform.Find("ball/ballmesh");
		if(ball != null) {
			ball.gameObject.renderer.material 
			= Resources.Load("3D Ball Mats/" 
					+ PlayerPrefs.GetString("ChosenBall")) as Material;
			}			
		}




                // Without RenderTarget the model is neither moved under PlayerPreviewBackground
                // nor given a new layer, so it stays where the prefab put it.
                if ( RenderTarget != null )
                {
                    RenderTarget.renderer.enabled = false;

					PreviewModel.transform.parent = PlayerPreviewBackground.transform;
					PreviewModel.transform.localPosition = new Vector3(0f,-175f,-30f);
                    PreviewModel.transform.localScale = new Vector3(1.25f,1.25f,1.25f);
                    // A layer belongs to each GameObject separately, so layer 8 must be set on
                    // every descendant, not only the root.
                    SetLayerRecursively( PreviewModel, 8 );
                }
                else
                {
                    Debug.LogError( "RenderTarget is null" );
                }

        }
		/// <summary>
		/// Depth-first walk that sets the layer on obj and then on each child's subtree; a null obj
		/// ends that branch.
		/// </summary>
		void SetLayerRecursively( GameObject obj, int newLayer )
        {
            if ( null == obj )
            {
                return;
            }
            
            obj.layer = newLayer;
            
            foreach ( Transform child in obj.transform )
            {
                if ( null == child )
                {
                    continue;
                }
               
                SetLayerRecursively( child.gameObject, newLayer );
            }
        }

}
