/*
 * One script serves four title-screen objects and picks its role from the GameObject's name. The
 * title starts alone; pressing Down on it draws lines to the other three buttons, reveals them and
 * moves the camera to Play. After that, the title's Update routes Left to Quit, Down to Play and
 * Right to Credits. The Credits button toggles the camera between its credits plane and the Play
 * button.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour {

	private ButtonType type;

	[SerializeField] GameObject playButton;
	[SerializeField] GameObject creditsButton;
	[SerializeField] GameObject quitButton;
	public GameObject creditsPlane;

	[SerializeField] AmbientParticle ambientParticle;
	[SerializeField] GameObject linePrefab;

	MenuButton quit;
	MenuButton play;
	MenuButton credits;

	GameObject plane;
	Vector3 target;
	public bool creditsActive;
	bool othersActive;


	void OnEnable(){

		plane = transform.GetChild (0).gameObject;

		// A name outside these four leaves type at the enum's default value.
		if (gameObject.name == "Title") {
						type = ButtonType.Title;
				} else if (gameObject.name == "Play") {
						type = ButtonType.Play;
				} else if (gameObject.name == "Credits") {
						type = ButtonType.Credits;
				} else if (gameObject.name == "Quit") {
						type = ButtonType.Quit;
				}

		// The other buttons start hidden with their particles off until the title reveals them.
		if (type != ButtonType.Title) {
				plane.renderer.enabled = false;
				Debug.Log (type + " is hinding particles");
			if(ambientParticle != null)
					ambientParticle.TurnOffEmitter ();
			if(type == ButtonType.Credits)
					creditsPlane.renderer.enabled = false;
				
		}else{
			// Only the title caches the other buttons' scripts, and its Update uses them.
			credits = creditsButton.GetComponent<MenuButton>();
			quit = quitButton.GetComponent<MenuButton>();
			play = playButton.GetComponent<MenuButton>();
		}

	}

	public void Click(){

		Debug.Log ("Calling click");

		switch (type) {


			case ButtonType.Title:

				//CREATE THREE NEW LINES!!!
				GameObject AmbLine = Instantiate(linePrefab, this.transform.position, Quaternion.identity) as GameObject;
				AmbientLine line = AmbLine.GetComponent<AmbientLine>();
				AmbLine.transform.parent = this.transform;
				line.Init(playButton.transform.position);

				GameObject AmbCredLine = Instantiate(linePrefab, this.transform.position, Quaternion.identity) as GameObject;
				AmbientLine credLine = AmbCredLine.GetComponent<AmbientLine>();
				AmbCredLine.transform.parent = this.transform;
				credLine.Init(creditsButton.transform.position);

				GameObject AmbQuitLine = Instantiate(linePrefab, this.transform.position, Quaternion.identity) as GameObject;
				AmbientLine quitLine = AmbQuitLine.GetComponent<AmbientLine>();
				AmbQuitLine.transform.parent = this.transform;
				quitLine.Init(quitButton.transform.position);

				play.ShowThings();
				credits.ShowThings();
				quit.ShowThings();

				// Camera targets use z = -10, matching the start depth that CameraMovement.Move
				// uses.
				target = new Vector3(playButton.gameObject.transform.position.x, playButton.gameObject.transform.position.y, -10.0f);
				othersActive = true;
				GameController.Instance.GetCamMove().Move(target);


				break;
			
			case ButtonType.Play:

				// Loads the scene by name, so a scene called testScene must be in the build
				// settings.
				Application.LoadLevel ("testScene");

				break;
			
			case ButtonType.Credits:

				creditsPlane.renderer.enabled = true;

				// creditsActive flips on each click, so clicks alternate between showing the
				// credits plane and returning to Play.
				if(creditsActive){
					target = new Vector3(playButton.transform.position.x, playButton.transform.position.y, -10.0f);

					GameController.Instance.GetCamMove().Move (target);
					creditsActive = false;

				}else{

					target = new Vector3(creditsPlane.transform.position.x, creditsPlane.transform.position.y, -10.0f);
					GameController.Instance.GetCamMove().Move (target);
					creditsActive = true;

				}
				break;

			case ButtonType.Quit:

				Application.Quit();
				break;

		}


	}

	public void ShowThings(){

		plane.renderer.enabled = true;
		Debug.Log (type + " is showing things");

		if(ambientParticle != null)
			ambientParticle.TurnOnEmitter ();

	}

	void Update () {

		// The title ignores keys while the Credits button has its credits showing, and the Credits
		// button's own Update handles leaving.
		if (type == ButtonType.Title && !credits.creditsActive) {
	
			Debug.Log ("TITLE UPDATE!");

								if(!othersActive){
									if (Input.GetKeyUp (KeyCode.DownArrow)) {
											Click ();
										}
						   		}else{
									
									if (Input.GetKeyUp (KeyCode.LeftArrow)) {
											Debug.Log("quit Inputs");
											quit.Click ();
						}

									if (Input.GetKeyUp (KeyCode.DownArrow)) {
											Debug.Log("play Inputs");
											play.Click ();
				
						} else if (Input.GetKeyUp (KeyCode.RightArrow)) {
										  Debug.Log("Inputs");
										  credits.Click ();
					}

					if(creditsActive && Input.GetKeyUp (KeyCode.LeftArrow)){
						creditsActive=false;
						target = new Vector3(playButton.gameObject.transform.position.x, playButton.gameObject.transform.position.y, GameController.MainCam.transform.position.z);
						GameController.Instance.GetCamMove().Move(target);
						credits.creditsPlane.renderer.enabled=false;

				}
						}

					}

		if (type == ButtonType.Credits) {

						// While the credits show, any key press calls Click, which, since
						// creditsActive is true, moves the camera back to Play and clears the
						// flag.
						if(creditsActive && Input.anyKeyDown){

						Click ();
						}

				}

		}


}
