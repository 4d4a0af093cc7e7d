/*
 * Keeps the state of one composition: a background quad coloured from an RGB value, plus lists of
 * spawned particle systems and audio sources. Junctures drive it by adding an element and then
 * altering the newest one, so AddParticles must come before AlterLastParticle and AddTrack must
 * come before AlterLastTrack. Reset destroys the spawned elements and returns the background to
 * black.
 */
using UnityEngine;
using System.Collections.Generic;

public class Composition : MonoBehaviour {

private Color backgroundColor;

	[SerializeField] GameObject background;
	/// <summary>
	/// Sum of the background's channels in 0 to 255 units, so it ranges from 0 to 765; lines and
	/// particles read it to pick light or dark tints, and it is only updated inside AlterColor.
	/// </summary>
	public float bgTotal;
	List<AmbientParticle> particles;
	List<AudioSource> audioTracks;

	GameObject newParticle;
	AmbientParticle ambientParticle;
	GameObject newTrack;
	AudioSource track;

	[SerializeField] GameObject particlePrefab;
	[SerializeField] GameObject audioPrefab;
	[SerializeField] GameObject backgroundPrefab;

	public GameObject Background{

		get{return background;}
		set
		{
			background = value;

			// Setting a new background reapplies the stored colour, so a swap keeps the current
			// tint.
			background.renderer.material.color = backgroundColor;

		}

	}


	void OnEnable(){

		if (Background == null) {

			// A background is only made if none was assigned, and it is parented to the camera so
			// it moves with it.
			Background = Instantiate (backgroundPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			Background.transform.parent = GameController.MainCam.gameObject.transform;
			Background.transform.position = Vector3.zero;
			Background.transform.eulerAngles = new Vector3 (270.0f, 0.0f, 0.0f);
				}

		// The lists are rebuilt on every enable, which drops references to anything spawned
		// before.
		particles = new List<AmbientParticle> ();
		audioTracks = new List<AudioSource> ();

	}


	public void AddParticles(){

		// Particles spawn at the camera's x and y on the z = 0 plane and are parented to the
		// camera, so they stay in view as it moves.
		Vector3 zoomZero = new Vector3 (GameController.MainCam.transform.position.x, GameController.MainCam.transform.position.y, 0.0f);
		newParticle = Instantiate (particlePrefab, zoomZero, Quaternion.identity) as GameObject;
		ambientParticle = newParticle.GetComponent<AmbientParticle>();
		newParticle.transform.parent = GameController.MainCam.transform;
		particles.Add (newParticle.GetComponent<AmbientParticle>());

	}

	public void AlterLastParticle(float density, float lifespan, Material mat){

		if (density > 0) {
			// Works on the newest entry; with an empty list the index is -1 and the list throws.
			particles[this.particles.Count - 1].Density = density;
				}

		if (lifespan > 0) {
			particles[this.particles.Count - 1].Lifespan = lifespan;
				}

		// The material passed in is changed directly: black when the total is over 100, white when
		// it is at or below 100.
		if (this.bgTotal > 100) {
			mat.color = Color.black;
				}else{
			mat.color = Color.white;
				}

		particles[this.particles.Count - 1].ParticleMat = mat;

	}

	public void AddTrack(Vector3 pos){

		this.newTrack = Instantiate (audioPrefab, pos, Quaternion.identity) as GameObject;
		this.track = this.newTrack.GetComponent<AudioSource>();
		this.audioTracks.Add (this.track);

	}


	public void AlterLastTrack(AudioClip clip, float volume){

		if(clip){
			// A null clip keeps whatever clip the source already had, and Play still runs.
			this.track.clip = clip;
		}

		if (volume > 0) {
			this.track.volume = volume;
				}

		this.track.Play();


	}

	public void SetColor(Color c){

		this.backgroundColor = c;

		Background.renderer.material.color = backgroundColor;
	
	}

	/// <summary>
	/// Counts in units of 0 to 255, as do bgTotal and the amounts; the colour set is 0 to 1.
	/// bgTotal comes from the colour before this change. A non-positive amount becomes 25, and any
	/// type other than r, g or b sets cyan. Example from black with 'r': r goes to 25, then 50; at
	/// a total of 50 the light branch gives r 65, g -10, b -10.
	/// </summary>
	public void AlterColor(char type, float amount){

		Color color = backgroundColor * 255.0f;
		bool isLight = false;

		bgTotal = color.r + color.g + color.b;

		if (bgTotal >= 50) {
			isLight = true;
				}

		if (amount <= 0) {
			amount = 25.0f;
				}

		if (type == 'r') {

			if(isLight){
				color.r += 15.0f;
				color.g -= 10.0f;
				color.b -= 10.0f;
				
				}else{
					
				color.r += amount;
					}
			
		} else if (type == 'g') {
			
			if(isLight){
				color.r -= 10.0f;
				color.g += 15.0f;
				color.b -= 10.0f;
				
				}else{
					
					color.g += amount;
					}
			
		} else if (type == 'b') {
			
			if(isLight){
				color.r -= 10.0f;
				color.g -= 10.0f;
				color.b += 15.0f;
				
				}else{
					
					color.b += amount;
					}
			
		} else {

			// Cyan is scaled up here only so that the shared divide below returns it unchanged.
			color = Color.cyan * 255.0f;

				}

		SetColor (color / 255.0f);

		}


	/// <summary>
	/// The background object stays. Only its colour goes back to black.
	/// </summary>
	public void Reset(){

		newParticle = null;
		ambientParticle = null;
		newTrack = null;
		track = null;

		foreach(AmbientParticle part in particles){

			Destroy(part.gameObject);
			}
		particles.Clear ();

		foreach(AudioSource source in audioTracks){

			Destroy(source.gameObject);
			
		}
		audioTracks.Clear ();

		SetColor (Color.black);

		}

	}
