// A plain stand-in for Unity: the audio namespace that SoundManager.cs names.
namespace UnityEngine.Audio;

public class AudioMixer : Object { }
