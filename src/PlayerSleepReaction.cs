/*
 * Toggles the saved sleep flag when the reaction fires, then makes the character look asleep or
 * awake to match it. PlayerSleepChange reads the flag back, turns blinking on or off, sets the
 * Sleep bool on one or two animators, shows or hides hidebg and zzzz, and plays the sleep clip
 * when falling asleep. SleepSet picks per CurrentType which blend shape to drive to 100 or 0, or
 * hands off to a separate scene component. SpecificInit runs the same sync at Init, so the scene
 * matches the saved state on start.
 */
using UnityEngine;
using CrazyMinnow.SALSA;

public class PlayerSleepReaction : PlayerReaction
{
    public SkinnedMeshRenderer skinnedmeshrender;
    /// <summary>
    /// skinnedmeshrender2 is read only for PuppyAndChick and HuskyDog in SleepSet, so other types
    /// can leave it empty.
    /// </summary>
    public SkinnedMeshRenderer skinnedmeshrender2;
    public Animator PlayerAni;
    /// <summary>
    /// PlayerAni2 is driven only for HuskyDog and PuppyAndChick.
    /// </summary>
    public Animator PlayerAni2;
    public RandomEyes3D randomEyes3D;
    public RandomEyes3D randomEyes3D2;
    /// <summary>
    /// Chooses the SleepSet branch and whether PlayerAni2 follows. It is a field on the asset, not
    /// read from the saved player type.
    /// </summary>
    public PlayerAniController.PlayerType CurrentType;

    public GameObject hidebg;
    public GameObject zzzz;

    /// <summary>
    /// _clip plays on every toggle. When entering sleep, _clipsleep then replaces it on the same
    /// AudioSource, because both calls set its clip.
    /// </summary>
    public AudioClip _clip;
    public AudioClip _clipsleep;

    protected override void SpecificInit()
    {
        base.SpecificInit();
        // Syncs the visuals to the stored flag without toggling it. If the flag is already true,
        // this also plays _clipsleep during Init.
        PlayerSleepChange();
    }

    protected override void ImmediateReaction()
    {
        // Flips the stored flag, before anything reads it again.
        if (PlayerPrefsKey.GetStatePLayerIsSleepData())
        {
            PlayerPrefsKey.SetStatePLayerIsSleepData(false);
            
        }
        else
        {
            PlayerPrefsKey.SetStatePLayerIsSleepData(true);
        }
        // The state manager is notified only after the new flag value is written.
        if (PlayerStateManager.instance)
        {
            PlayerStateManager.instance.ChangePlayerIsSleep();
        }
        if(_clip && audiosource)
        {
            audiosource.clip = _clip;
            audiosource.Play();
        }
        
        // Must come after the flip, since PlayerSleepChange reads the stored flag rather than
        // taking a parameter.
        PlayerSleepChange();
    }

    private void PlayerSleepChange()
    {
        if (PlayerPrefsKey.GetStatePLayerIsSleepData())
        {

            if (randomEyes3D != null)
            {
                randomEyes3D.SetBlink(false);
            }
            if (randomEyes3D2 != null)
            {
                randomEyes3D2.SetBlink(false);
            }
            // Without a first renderer, SleepSet is skipped entirely. That includes the Cat, Bird,
            // Parrot and Unicorn branches, which use no renderer.
            if (skinnedmeshrender)
            {
                SleepSet(true);
            }
            // PlayerPrefsKey.PlayerIsSleep is updated here only when the animator exists and is
            // initialized. The Cat, Bird, Parrot and Unicorn branches of SleepSet set it on their
            // own.
            if (PlayerAni && PlayerAni.isInitialized)
            {
                PlayerAni.SetBool("Sleep", true);
                PlayerPrefsKey.PlayerIsSleep = true;
                if (CurrentType == PlayerAniController.PlayerType.HuskyDog)
                {
                    if (PlayerAni2 != null)
                    {
                        PlayerAni2.SetBool("Sleep", true);
                    }
                }
                else if (CurrentType == PlayerAniController.PlayerType.PuppyAndChick)
                {
                    if (PlayerAni2 != null)
                    {
                        PlayerAni2.SetBool("Sleep", true);
                    }
                }
            }
            // Shown on sleep and hidden on wake for every type.
            hidebg.SetActive(true);
            zzzz.SetActive(true);
            if (_clipsleep && audiosource)
            {
                audiosource.clip = _clipsleep;
                audiosource.Play();
            }

        }
        else
        {
            if (randomEyes3D != null)
            {
                randomEyes3D.SetBlink(true);
            }
            if (randomEyes3D2 != null)
            {
                randomEyes3D2.SetBlink(true);
            }
            if (PlayerAni && PlayerAni.isInitialized)
            {
                PlayerAni.SetBool("Sleep", false);
                PlayerPrefsKey.PlayerIsSleep = false;
                if (CurrentType == PlayerAniController.PlayerType.HuskyDog)
                {
                    if (PlayerAni2 != null)
                    {
                        PlayerAni2.SetBool("Sleep", false);
                    }
                }
                else if (CurrentType == PlayerAniController.PlayerType.PuppyAndChick)
                {
                    if (PlayerAni2 != null)
                    {
                        PlayerAni2.SetBool("Sleep", false);
                    }
                }
            }
            if (skinnedmeshrender)
            {
                SleepSet(false);
            }
            hidebg.SetActive(false);
            zzzz.SetActive(false);

        }
    }

    /// <summary>
    /// Each case sets its blend shape weight to 100 to enter sleep or 0 to leave it. Types with no
    /// case, such as Dinosaur or Snake, pass through with no change.
    /// </summary>
    void SleepSet(bool EnterSleep)
    {
        
       switch(CurrentType)
        {
            case PlayerAniController.PlayerType.Puppy:
            case PlayerAniController.PlayerType.Mouse:
                if (EnterSleep)
                {
                    skinnedmeshrender.SetBlendShapeWeight(18, 100);
                }
                else
                {
                    skinnedmeshrender.SetBlendShapeWeight(18, 0);
                }
                break;
            // PuppyAndChick drives index 18 on the first renderer and index 8 on the second.
            // HuskyDog below uses 18 on both.
            case PlayerAniController.PlayerType.PuppyAndChick:
                if (EnterSleep)
                {
                    skinnedmeshrender.SetBlendShapeWeight(18, 100);
                    skinnedmeshrender2.SetBlendShapeWeight(8, 100);
                }
                else
                {
                    skinnedmeshrender.SetBlendShapeWeight(18, 0);
                    skinnedmeshrender2.SetBlendShapeWeight(8, 0);
                }
                break;

            case PlayerAniController.PlayerType.Basset:
                if (EnterSleep)
                {
                    skinnedmeshrender.SetBlendShapeWeight(10, 100);
                }
                else
                {
                    skinnedmeshrender.SetBlendShapeWeight(10, 0);
                }
                break;
            case PlayerAniController.PlayerType.HuskyDog:
                if (EnterSleep)
                {
                    skinnedmeshrender.SetBlendShapeWeight(18, 100);
                    skinnedmeshrender2.SetBlendShapeWeight(18, 100);
                }
                else
                {
                    skinnedmeshrender.SetBlendShapeWeight(18, 0);
                    skinnedmeshrender2.SetBlendShapeWeight(18, 0);
                }
                break;
            case PlayerAniController.PlayerType.Dog:
                // For Dog, only animator objects whose names contain one of these four strings get
                // the blend shape. Any other Dog leaves the renderer unchanged.
                if(PlayerAni.gameObject.name.Contains("BullDog")
                    ||PlayerAni.gameObject.name.Contains("Cocker")
                    ||PlayerAni.gameObject.name.Contains("Malamute") 
                    ||PlayerAni.gameObject.name.Contains("Sichu"))
                {
                    if (EnterSleep)
                    {
                        skinnedmeshrender.SetBlendShapeWeight(0, 100);
                    }
                    else
                    {
                        skinnedmeshrender.SetBlendShapeWeight(0, 0);
                    }
                }
                break;
            case PlayerAniController.PlayerType.Monkey:
            case PlayerAniController.PlayerType.Dragon:
            case PlayerAniController.PlayerType.Rabbit:
            case PlayerAniController.PlayerType.Sheep:
            case PlayerAniController.PlayerType.Pig:
            case PlayerAniController.PlayerType.Pony:
            case PlayerAniController.PlayerType.Calf:
            case PlayerAniController.PlayerType.Tiger:
                if (EnterSleep)
                {
                    skinnedmeshrender.SetBlendShapeWeight(7, 100);
                }
                else
                {
                    skinnedmeshrender.SetBlendShapeWeight(7, 0);
                }
                break;

            case PlayerAniController.PlayerType.Cat:
                if (EnterSleep)
                {
                    // Cat uses no blend shape. It writes the flag first, so the flag already holds
                    // the new state when PlayerSleepCat.SetState runs.
                    PlayerPrefsKey.PlayerIsSleep = true;
                }
                else
                {
                    PlayerPrefsKey.PlayerIsSleep = false;
                }
                // The scene is searched on each call. With no PlayerSleepCat, the flag is still
                // set but nothing else changes.
                PlayerSleepCat _playersleepcat = FindObjectOfType<PlayerSleepCat>();
                if (_playersleepcat)
                {
                    _playersleepcat.SetState();
                }
                break;
            case PlayerAniController.PlayerType.Bird:
            case PlayerAniController.PlayerType.Parrot:
            case PlayerAniController.PlayerType.Unicorn:
                if (EnterSleep)
                {
                    PlayerPrefsKey.PlayerIsSleep = true;
                }
                else
                {
                    PlayerPrefsKey.PlayerIsSleep = false;
                }
                // Bird, Parrot and Unicorn hand off in the same way, to the first
                // PlayerSleepControl found in the scene.
                PlayerSleepControl _sleepcontrol = FindObjectOfType<PlayerSleepControl>();
                if (_sleepcontrol)
                {
                    _sleepcontrol.SetRenderState();
                }
                break;
        }
    }

}
