/*
 * Holds five short clips by name and by clip for two-way lookup, plus an indexed array for random
 * picks. The full ambient song is kept apart and is reached only through GetFullSong. All three
 * tables are filled in Awake, so lookups made before then fail.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {


	[SerializeField] AudioClip ambient_full;
	[SerializeField] AudioClip dibily_boop;
	[SerializeField] AudioClip flareon;
	[SerializeField] AudioClip hedgeclippers;
	[SerializeField] AudioClip house_music;
	[SerializeField] AudioClip i_lost_my_left_sock_again;

	Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();
	Dictionary<AudioClip, string> audioNames = new Dictionary<AudioClip, string> ();

	/// <summary>
	/// Indices 0 to 4 line up with the five Awake entries, which matches the 0 to 5 ranges used for
	/// random picks.
	/// </summary>
	AudioClip[] audioArray = new AudioClip[5];

	void Awake(){

		// Add throws on a repeated key and audioNames rejects a null key, so every slot must hold
		// a distinct clip or Awake stops here.
		audioClips.Add ("dibily_boop", this.dibily_boop);
		audioNames.Add (this.dibily_boop, "dibily_boop");
		audioArray [0] = this.dibily_boop;

		audioClips.Add ("flareon", this.flareon);
		audioNames.Add (this.flareon, "flareon");
		audioArray[1] = this.flareon;

		audioClips.Add ("hedgeclippers", this.hedgeclippers);
		audioNames.Add (this.hedgeclippers, "hedgeclippers");
		audioArray [2] = this.hedgeclippers;

		audioClips.Add ("house_music", this.house_music);
		audioNames.Add (this.house_music, "house_music");
		audioArray [3] = this.house_music;

		audioClips.Add ("i_lost_my_left_sock_again", this.i_lost_my_left_sock_again);
		audioNames.Add (this.i_lost_my_left_sock_again, "i_lost_my_left_sock_again");
		audioArray [4] = this.i_lost_my_left_sock_again;

	}

	public string GetNameForClip(AudioClip clip){

		// Unknown clips and unknown names throw KeyNotFoundException rather than returning null.
		return audioNames [clip];

	}

	public AudioClip GetClipForName(string name){

		return audioClips [name];

	}

	public AudioClip GetFullSong(){

		return this.ambient_full;

	}

    public AudioClip[] GetThreeRandomClips(){

        AudioClip[] returnClips = new AudioClip[3];
        int rand = Random.Range(0, 5);


        returnClips[0] = audioArray[rand];

        rand = Random.Range(0,5);

        if (audioArray[rand] == returnClips[0])
        {
            rand = Random.Range(0, 5);
        }

        returnClips[1] = audioArray[rand];
        rand = Random.Range(0, 5);

        if ((audioArray[rand] != returnClips[0]) && (audioArray[rand] != returnClips[1]))
        {
            returnClips[2] = audioArray[rand];
        }
        else {

            rand = Random.Range(0, 5);

        }

        

        returnClips[2] = audioArray[rand];

        return returnClips;


    }

    public AudioClip GetRandomClip()
    {
        // The integer overload of Random.Range excludes its upper bound, so this yields an index
        // from 0 to 4.
        int rand = Random.Range(0, 5);

        return audioArray[rand];

    }


}
