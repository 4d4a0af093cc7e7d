/*
 * Wraps a legacy particle emitter so that density, lifespan and material can be set from outside.
 * Values are held in fields and pushed to the emitter, which is only looked up in OnEnable.
 */
using UnityEngine;

public class AmbientParticle : MonoBehaviour {

	private ParticleShape shape;
	private float density;
	private float lifespan;

	private ParticleEmitter emitter;
	private ParticleRenderer particleRenderer;

	private void OnEnable(){

		emitter = gameObject.GetComponentInChildren<ParticleEmitter> ();
		particleRenderer = gameObject.GetComponentInChildren<ParticleRenderer> ();

		if (emitter == null) {

			emitter = gameObject.GetComponent<ParticleEmitter>();
			particleRenderer = gameObject.GetComponent<ParticleRenderer>();

		}

		// On first enable density and lifespan are still zero, since the setters need the emitter
		// found here.
		emitter.maxEmission = density;
		emitter.enabled = true;
		emitter.maxEnergy = lifespan;
		
	}

	public ParticleShape Shape {

		get {return shape;}
		set {shape = value;}

	}

	public Material ParticleMat {

		get {return particleRenderer.material;}
		set {particleRenderer.material = value;}

		}

	public float Density {
		get {return density;}
		set {
			// Zero or negative densities are ignored and leave the emitter unchanged.
			if(value > 0){
			density = value;
			emitter.maxEmission = density;
			}
		}
	}
	public float Lifespan {
		get {return lifespan;}
		set {
			lifespan = value;
			emitter.maxEnergy = lifespan;
		}
	}

	public void TurnOnEmitter(){
		emitter.enabled = true;
	}

	public void TurnOffEmitter(){
		// The emitter is null until OnEnable has run; this method tolerates that, unlike
		// TurnOnEmitter.
		if (emitter == null) {
			Debug.Log ("SQUIDS.");
				} else {
		emitter.enabled = false;
		}
	}

	void OnDestroy() {
		emitter.ClearParticles ();
	}

}
