/*
 * Maps a juncture to the Material that represents it. Awake fills a string-keyed table from the
 * materials assigned in the Inspector. GetSymbol turns the juncture's type, plus its colour
 * channel, particle shape or audio clip where relevant, into one of those keys and returns the
 * stored material. GetSymbol relies on Awake having filled the table first.
 */
using UnityEngine;
using System.Collections.Generic;

public class SymbolManager : MonoBehaviour
{

    [SerializeField] Material audioMat;
    [SerializeField] Material dibily_boop;
    [SerializeField] Material flareon;
    [SerializeField] Material hedgeclippers;
    [SerializeField] Material house_music;
    [SerializeField] Material i_lost_my_left_sock_again;

    [SerializeField] Material color;
    [SerializeField] Material red;
    [SerializeField] Material green;
    [SerializeField] Material blue;

    [SerializeField] Material particles;
    [SerializeField] Material diamond;
    [SerializeField] Material triangle;
    [SerializeField] Material x;

    [SerializeField] Material defaultMat;

    /// <summary>
    /// A material field left unassigned is still stored here as null, so GetSymbol can return null
    /// for that key.
    /// </summary>
    private Dictionary<string, Material> symbols = new Dictionary<string, Material>();

    // Use this for initialization
    void Awake()
    {
        // Add throws on a repeated key, so each key appears once, and every key GetSymbol can
        // produce must be added in this method.
        symbols.Add("audio", audioMat);
        symbols.Add("dibily_boop", dibily_boop);
        symbols.Add("flareon", flareon);
        symbols.Add("hedgeclippers", hedgeclippers);
        symbols.Add("house_music", house_music);
        symbols.Add("i_lost_my_left_sock_again", i_lost_my_left_sock_again);

        symbols.Add("color", color);
        symbols.Add("red", red);
        symbols.Add("green", green);
        symbols.Add("blue", blue);

        symbols.Add("particles", particles);
        symbols.Add("diamond", diamond);
        symbols.Add("triangle", triangle);
        symbols.Add("x", x);

        symbols.Add("defaultMat", defaultMat);
        if (symbols.ContainsKey("defaultMat"))
        {
            Debug.Log("SQUIDS");
        }
    }

    //Pretty bloated, can definitely cut this down with a few assumptions
    public Material GetSymbol(Juncture junc)
    {

        JuncType juncType = junc.Type;
        string key = "name";

        switch (juncType)
        {
            case JuncType.Audio:
                key = "audio";
                break;
            case JuncType.AudioTrack:
                // The clip name from the audio manager is used directly as the key, so it must
                // equal one of the keys added in Awake, such as "flareon"; any other name makes
                // the lookup at the end throw KeyNotFoundException.
                key = GameController.Instance.GetAudioMan().GetNameForClip(junc.clip);
                break;
            case JuncType.BGColor:
                key = "color";
                break;
            case JuncType.BGColorVal:
                // Only the lowercase letters 'r', 'g' and 'b' choose a key; for example 'g' gives
                // "green".
                if (junc.colorType == 'r')
                {
                    key = "red";
                } else if (junc.colorType == 'g')
                {
                    key = "green";
                } else if (junc.colorType == 'b')
                {
                    key = "blue";
                }
                break;
            case JuncType.Particles:
                key = "particles";
                break;
            case JuncType.ParticleShape:
                if (junc.shape == ParticleShape.Diamond)
                {
                    key = "diamond";
                }
                else if (junc.shape == ParticleShape.Triangle)
                {
                    key = "triangle";
                }
                else if (junc.shape == ParticleShape.X)
                {
                    key = "x";
                }
                break;
            // Start, Primary and any type not listed above fall back to the default material.
            default:
                key = "defaultMat";
                break;
        }
        Debug.Log(key);

        Debug.Log(juncType);
        return symbols[key];
    }
}
