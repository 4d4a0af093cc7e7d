/*
 * A node in a branching tree that the player walks to the right. When a node is made current, it
 * spawns up to three children three units to its right, sets each child's type and values from its
 * own type, applies its own effect to the composition, and draws a line to each child. Container
 * types (Audio, BGColor, Particles) add an element or offer choices. Value types (AudioTrack,
 * BGColorVal, ParticleShape) apply their clip, colour or shape and then offer the container types
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Juncture : MonoBehaviour {

	private bool isCurrent;

	public JuncType type;

	AudioManager audioMan;

	[SerializeField] GameObject symbolPlane;
	[SerializeField] GameObject juncPrefab;
	[SerializeField] GameObject linePrefab;

	public char colorType;
	public AudioClip clip;
	public ParticleShape shape;

	/// <summary>
	/// The slots are top, middle and bottom, and a Start node fills only slot 0.
	/// </summary>
	private Juncture[] childJunctures = new Juncture[3];
	private Vector3[] positions = new Vector3[3];
	private List<AmbientLine> lines = new List<AmbientLine>();
	private float xOffset = 3.0f;
	private float yOffset = 3.0f;

	public JuncType Type{

		get {return type;}
		set{
			type = value;
			
			// Changing the type reloads the symbol material from the controller's symbol manager,
			// so that manager must exist.
			SetSymbol();
			
		}

	}

	public Juncture GetTop () {
		
		return childJunctures [0];

	}

	public Juncture GetRight () {
		
		// Missing slots fall back upward, so on a Start node all three arrows reach the single
		// child.
		if(childJunctures[1] == null){

			return childJunctures[0];

				}
		
		return childJunctures [1];
		
	}

	public Juncture GetBottom () {
		
		if(childJunctures[2] == null){
			
			if(childJunctures[1] == null){
				
				return childJunctures[0];
				
			}
			
			return childJunctures[1];
		}
		
		return childJunctures [2];
		
		
	}

	public bool IsStart () {

		return Type == JuncType.Start;
		
	}

	void SetSymbol(){

		symbolPlane.renderer.material = GameController.Instance.GetSymbolMan().GetSymbol(this);

		}

	void OnEnable(){

		GameController.Instance.AddJuncToList (this);

		audioMan = GameController.Instance.GetAudioMan ();

		// Child positions are fixed from where the node sits when enabled: x + 3, with y + 3, y or
		// y - 3, on z = 0.
		positions [0] = new Vector3 (transform.position.x + xOffset, transform.position.y + yOffset, 0.0f);
		positions [1] = new Vector3 (transform.position.x + xOffset, transform.position.y, 0.0f);
		positions [2] = new Vector3 (transform.position.x + xOffset, transform.position.y - yOffset, 0.0f);
	
	}

	public void MakeInitialJunc(Composition comp){

	this.Type = JuncType.Start;

		MakeCurrent (comp);
		
		}

	void CreateDefaultChildren () {

		// Used by value nodes, which return the player to the three container choices in a fixed
		// top-to-bottom order.
		childJunctures [0].Type = JuncType.BGColor;
		childJunctures[1].Type = JuncType.Particles;
		childJunctures[2].Type = JuncType.Audio;

		}

	public void MakeCurrent(Composition comp){
		
		//ONLY called by active junc.	
		isCurrent = true;

		// Lines spawned below are parented here and count toward childCount, which this check
		// reads to decide whether children still need spawning.
		if (transform.childCount <= 1) {

			//IF START, ONLY CREATE ONE.
			if (Type == JuncType.Start) {
				// The single Start child sits in the middle row.
				GameObject newStart = Instantiate (juncPrefab, positions [1], Quaternion.identity) as GameObject;
				childJunctures [0] = newStart.GetComponent<Juncture> ();
				childJunctures [0].Type = JuncType.Primary;

				newStart.tag = "Juncture";


					} else {

				GameObject newJunc0 = Instantiate (juncPrefab, positions [0], Quaternion.identity) as GameObject;
				GameObject newJunc1 = Instantiate (juncPrefab, positions [1], Quaternion.identity) as GameObject;
				GameObject newJunc2 = Instantiate (juncPrefab, positions [2], Quaternion.identity) as GameObject;

				newJunc0.tag = "Juncture";
				newJunc1.tag = "Juncture";
				newJunc2.tag = "Juncture";

				childJunctures [0] = newJunc0.GetComponent<Juncture> ();
				childJunctures [1] = newJunc1.GetComponent<Juncture> ();
				childJunctures [2] = newJunc2.GetComponent<Juncture> ();

				switch (Type) {

				case JuncType.Audio:

                    // The track is added here, at the Audio node's position; the AudioTrack child
                    // chosen next plays its clip on this same track through AlterLastTrack.
                    comp.AddTrack(this.transform.position);

                    

					// Each clip is set before Type, because the Type setter passes this node to
					// the symbol lookup.
					childJunctures [0].clip = audioMan.GetRandomClip ();
					childJunctures [0].Type = JuncType.AudioTrack;

					childJunctures [1].clip = audioMan.GetRandomClip ();
					childJunctures [1].Type = JuncType.AudioTrack;

					childJunctures [2].clip = audioMan.GetRandomClip ();
					childJunctures [2].Type = JuncType.AudioTrack;
					
					break;
					
				case JuncType.BGColor:

					childJunctures[0].colorType = 'r';
					childJunctures[0].Type = JuncType.BGColorVal;
					
					childJunctures[1].colorType = 'g';
					childJunctures[1].Type = JuncType.BGColorVal;
					
					childJunctures[2].colorType = 'b';
					childJunctures[2].Type = JuncType.BGColorVal;

					break;

				case JuncType.Particles:

					// In the same way, the particle system made here is the one that a
					// ParticleShape child alters.
					comp.AddParticles();

					childJunctures[0].shape = ParticleShape.Diamond;
					childJunctures[0].Type = JuncType.ParticleShape;

					childJunctures[1].shape = ParticleShape.Triangle;
					childJunctures[1].Type = JuncType.ParticleShape;

					childJunctures[2].shape = ParticleShape.X;
					childJunctures[2].Type = JuncType.ParticleShape;

					break;

				case JuncType.AudioTrack:

					comp.AlterLastTrack(clip, 1.0f);

					CreateDefaultChildren();

					break;

				case JuncType.BGColorVal:

					comp.AlterColor(colorType, 25.0f);

					CreateDefaultChildren();

					break;

				case JuncType.ParticleShape:

					// The node's own symbol material becomes the particle material, with density
					// 25 and lifespan 3.
					comp.AlterLastParticle(25.0f, 3.0f, symbolPlane.renderer.material);

					CreateDefaultChildren();

					break;

				default:

                    // The Start node's child is Primary, which lands here.
                    CreateDefaultChildren();
					
					break;

				}

			}

			foreach(Juncture junc in childJunctures){

				// Empty slots are skipped, so a Start node draws one line.
				if(junc != null){

				GameObject AmbLine = Instantiate(linePrefab, this.transform.position, Quaternion.identity) as GameObject;

				AmbientLine line = AmbLine.GetComponent<AmbientLine>();

				AmbLine.transform.parent = this.transform;
				
				line.Init(junc.gameObject.transform.position);

				line.SetComplimentaryColor(comp.Background.renderer.material.color);
				
				lines.Add(line);

				}

				}

			}

		}

	void OnDestroy(){

		foreach(AmbientLine line in lines){

			Destroy (line.gameObject);

						}

			}
}
