/*
 * Plays the pet's sound effects through a PlayerAniController, taking the one on the same object
 * when none is assigned. The mood sounds and the head-click sound first set the repeat state
 * machine to PlayAction and then hand their clip to PlayAudio. The movement, bounce, star and
 * action sounds only pass a clip with their own pair of flags. HeadSound picks a clip by pet type,
 * and for birds and parrots raises TouchSoundCall instead of playing anything itself.
 */
using UnityEngine;

public class PlayerSoundControl : MonoBehaviour {

    public PlayerAniController PlayerControl;

    [Header("StateSound__________")]
    public AudioClip SlipAudio;

    public AudioClip UnHappyAudio;

    public AudioClip HungryAudio;

    public AudioClip SleepyAudio;

    public AudioClip EatAudio;

    [Header("HeadSound__________")]
    public AudioClip ClickHeadAudio;

    public AudioClip HeadAudio1;
    public AudioClip HeadAudio2;
    public AudioClip HeadStarAudio;

    [Header("ActionSound__________")]
    public AudioClip Action2Audio;

    public AudioClip MoveAudio;

    public AudioClip MoveEndAudio;

    public AudioClip BounceAudio;
    public Transform MoveTarget;

    void Start()
    {
        if (PlayerControl == null)
        {
            PlayerControl = this.GetComponent<PlayerAniController>();
        }
    }

    public void SlipSound()
    {
        PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
        PlayerControl.PlayAudio(SlipAudio, false, false);
    }

    public void UnHappySound()
    {
        PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
        PlayerControl.PlayAudio(UnHappyAudio, false, false);
    }

    public void HungrySound()
    {
        PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
        PlayerControl.PlayAudio(HungryAudio, false, false);
    }

    public void SleeppySound()
    {
        PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
        PlayerControl.PlayAudio(SleepyAudio, false, false);
    }

    public void ClickHeadSound()
    {
        PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
        PlayerControl.PlayAudio(ClickHeadAudio, true, true);
    }

    /// <summary>
    /// Cats choose by happiness: a stored value of 30 or more plays HeadAudio2, so 30 gives
    /// HeadAudio2 and 29 gives HeadAudio1. Puppy-or-chick chooses by type, with 0 giving HeadAudio1
    /// and any other value HeadAudio2. Every other type except birds and parrots plays HeadAudio1,
    /// and only the cat branch changes the repeat state.
    /// </summary>
    public void HeadSound(int type= 0)
    {
        if (PlayerControl.CurrentPlayerType == PlayerAniController.PlayerType.Cat)
        {
            PlayerControl.repeatSet.currentState = RepeatStateMachine.AnimalsStates.PlayAction;
            bool 心情好 = PlayerPrefsKey.GetStateHappyData() >= 30 ? true : false;
            if (心情好)
            {
                PlayerControl.PlayAudio(HeadAudio2, false, false);
            }
            else
            {
                PlayerControl.PlayAudio(HeadAudio1, false, false);
            }
        }
        else if ((PlayerControl.CurrentPlayerType == PlayerAniController.PlayerType.Bird) || (PlayerControl.CurrentPlayerType == PlayerAniController.PlayerType.Parrot))
        {
            // Birds and parrots play no clip here; subscribers to TouchSoundCall receive this
            // component and the value 1, and nothing happens when there are none.
            if (_touchsound != null)
            {
                _touchsound(this, 1);
            }
        }
        else if (PlayerControl.CurrentPlayerType == PlayerAniController.PlayerType.PuppyAndChick)
        {
            if (type == 0)
            {
                PlayerControl.PlayAudio(HeadAudio1, false, false);
            }
            else
            {
                PlayerControl.PlayAudio(HeadAudio2, false, false);
            }
        }
        else
        {
            PlayerControl.PlayAudio(HeadAudio1, false, false);
        }
    }


    public void HeadStarSound()
    {
        PlayerControl.PlayAudio(HeadStarAudio, false, false);
    }

    public void MoveSound()
    {

        PlayerControl.PlayAudio(MoveAudio, true, false);

    }

    public void MoveEndSound()
    {

        PlayerControl.PlayAudio(MoveEndAudio, true, false);

    }

    public void BounceSound()
    {
        PlayerControl.PlayAudio(BounceAudio, false, true);
    }

    public void Action2()
    {
        PlayerControl.PlayAudio(Action2Audio, false, false);
    }

    public delegate void EventHandler(object sender, int name);

    /// <summary>
    /// Public wrapper over the private _touchsound event, so outside code can subscribe and
    /// unsubscribe but only this class can raise it.
    /// </summary>
    public event EventHandler TouchSoundCall
    {
        add
        {
            _touchsound += value;
        }
        remove
        {
            this._touchsound -= value;
        }
    }
    private event EventHandler _touchsound;

    /// <summary>
    /// Reads the position at call time, so the result follows MoveTarget if it has moved.
    /// </summary>
    public Vector3 GetPos()
    {

        return MoveTarget.position;
    }
}
