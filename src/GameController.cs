/*
 * Runs a scene. It finds the camera, and outside the title scene it builds a composition and a
 * first juncture. Arrow keys then move from the active juncture to one of its children. Each move
 * makes the chosen child current, which spawns that child's own children and changes the
 * composition, then glides the camera to it; input waits while the camera moves. Q clears
 * everything and starts again from the origin, and Escape quits.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour {

	private Composition activeComposition;

	private Juncture cameraTarget;
	private Juncture activeJunc;
	private Juncture newJunc;
	
	[SerializeField] bool IsTitle;
	[SerializeField] GameObject juncPrefab;
	[SerializeField] GameObject compositionPrefab;

	private static GameController instance;
	private static Camera mainCam;

	private CameraMovement mainMove;
	private SymbolManager symbolMan;
	private AudioManager audioMan;

	private List<Juncture> junctures = new List<Juncture>();

	public static GameController Instance {

		get{
			// Lazy lookup by tag; if no object is tagged GameController, game is null and the next
			// line throws.
			if (!instance) {

				GameObject game=GameObject.FindGameObjectWithTag ("GameController");
				instance = game.GetComponent<GameController> ();
			}
			return instance;
		}

	}


	public static Camera MainCam {

		get{
			if (!mainCam) {
				
				GameObject main = GameObject.FindGameObjectWithTag("MainCamera");
				mainCam = main.GetComponent<Camera>();
				
			}
			return mainCam;
		}

		}


	public GameObject JuncPrefab {

		get {return juncPrefab;}
		}

	public Juncture ActiveJunc {
			
		get {return activeJunc;}
		set {

		if(value == null){
			Debug.Log ("NULL Junc!");
			}
		
		activeJunc = value;

		activeJunc.MakeCurrent(activeComposition);
		
	}
	}

	public void AddJuncToList(Juncture junc){

		junctures.Add (junc);

	}

	public SymbolManager GetSymbolMan(){ return symbolMan;}

	public AudioManager GetAudioMan(){ return audioMan;}

	public CameraMovement GetCamMove(){ return mainMove;}

	public Composition GetActiveComp(){ return activeComposition;}

	void Start(){

		// Keeps this instance and destroys every other object tagged GameController.
		GameObject[] gameControllers = GameObject.FindGameObjectsWithTag ("GameController");

		if (gameControllers.Length > 1) {

			foreach(GameObject obj in gameControllers){

				if(obj != this.gameObject){
					Destroy(obj);
				}

			}

			}

		GameObject main = GameObject.FindGameObjectWithTag ("MainCamera");
		mainCam = main.GetComponent<Camera> ();
		mainMove = mainCam.GetComponent<CameraMovement> ();


		if (!IsTitle) {
				
		
		symbolMan = this.gameObject.GetComponent<SymbolManager>();
		audioMan = this.gameObject.GetComponent<AudioManager> ();

		GameObject newComp = Instantiate (compositionPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		activeComposition = newComp.GetComponent<Composition>();
		activeComposition.SetColor (Color.black);

		GameObject newJunc = Instantiate (juncPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		// Set on the field rather than through ActiveJunc, whose setter would call MakeCurrent
		// again; MakeInitialJunc makes the juncture current itself.
		activeJunc = newJunc.GetComponent<Juncture> ();
		activeJunc.MakeInitialJunc(activeComposition);

			}

	}


	void MoveCamera(){

		// The setter runs MakeCurrent, so the child's own children exist before the camera starts
		// toward it.
		ActiveJunc = newJunc;

		// The camera sits at z = -10 while junctures lie at z = 0.
		Vector3 target = new Vector3 (ActiveJunc.gameObject.transform.position.x, ActiveJunc.gameObject.transform.position.y, -10.0f);

		mainMove.Move (target);


	}

	public void Reset(){

		activeComposition.Reset ();

		// Every juncture adds itself to this list in OnEnable, so the list covers the whole tree.
		foreach(Juncture junc in junctures){

			Destroy(junc.gameObject);

			}
		junctures.Clear ();

	}

	public void Win(){

	Debug.Log ("woo");

	}

	void Update () {

		if(!mainMove.IsMoving && !IsTitle){

		if(Input.GetKeyUp(KeyCode.UpArrow)){
			
			newJunc = activeJunc.GetTop();
			MoveCamera();

			}else if(Input.GetKeyUp(KeyCode.RightArrow)){
				
				newJunc = activeJunc.GetRight();
				MoveCamera();
				
				}else if(Input.GetKeyUp(KeyCode.DownArrow)){
					
					newJunc = activeJunc.GetBottom();
					MoveCamera();
					
					}

		// Reset empties the list before the new start juncture is made, so that juncture's
		// OnEnable registers it again and the next Reset removes it too.
		if(Input.GetKeyUp(KeyCode.Q)){

			Reset ();
			mainCam.transform.position = Vector3.zero;

			GameObject newJunc = Instantiate (juncPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			activeJunc = newJunc.GetComponent<Juncture> ();


			activeJunc.MakeInitialJunc(activeComposition);


			}

		if(Input.GetKeyUp(KeyCode.Escape)){
			Application.Quit();

			}

			}

	}

}
