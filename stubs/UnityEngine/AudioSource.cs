// Stand-in for the Unity engine: plays a sound by printing the clip's name on standard output.
using System;

namespace UnityEngine;

public class AudioSource : Behaviour {
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
}
