/*
 * Picks a cat sound clip by slot number and the cat's stored stats. Slot 0 depends on happiness
 * and slots 1 to 4 on hunger. Each slot takes the second clip of its array when the stat is at
 * least 30, and the first clip otherwise. Awake publishes the component through the static
 * Instance.
 */
using UnityEngine;

public class CatAudioSet : MonoBehaviour
{
    public static CatAudioSet Instance;

    public AudioClip[] CatSounds1;
    public AudioClip[] CatSounds2;
    public AudioClip[] CatSounds3;
    public AudioClip[] CatSounds4;
    public AudioClip[] CatSounds5;

    void Awake()
    {
        Instance = this;
    }

    public AudioClip GetClip(int index)
    {
        AudioClip _result = null;

        // The thresholds are inclusive: happiness 30 selects CatSounds1[1] and 29 selects
        // CatSounds1[0], so each array needs at least two clips.
        var _isHappy = PlayerPrefsKey.GetStateHappyData() >= 30 ? true : false;
        var _isFed = PlayerPrefsKey.GetStateHungerData() >= 30 ? true : false;

        switch (index)
        {
            case 0 :
                if(_isHappy)
                    _result = CatSounds1[1];
                else
                    _result = CatSounds1[0];
                break;
            case 1:
                if (_isFed)
                    _result = CatSounds2[1];
                else
                    _result = CatSounds2[0];
                break;
            case 2:
                if (_isFed)
                    _result = CatSounds3[1];
                else
                    _result = CatSounds3[0];
                break;
            case 3:
                if (_isFed)
                    _result = CatSounds4[1];
                else
                    _result = CatSounds4[0];
                break;
            case 4:
                if (_isFed)
                    _result = CatSounds5[1];
                else
                    _result = CatSounds5[0];
                break;
        }
        // An index outside 0 to 4 matches no case and returns null.
        return _result;
    }
}
