/*
 * Shows the pet's saved sleep state each time the object is enabled. It reads the stored sleep
 * flag, turns random blinking off while asleep and back on while awake, and then puts the eyes or
 * the animator into the matching pose. Birds and parrots get a swapped eye material through
 * SetRenderState. Other types drive the animator's "Sleep" bool, which is deferred by half a
 * second through SetState if the animator is not yet initialized. Several dog and puppy-or-chick
 * types also set an eye blend shape to 100 when asleep and 0 when awake, with the shape index
 * chosen by type and, for some, by object name.
 */
using UnityEngine;
using System;
using System.Linq;
using DG.Tweening;
using CrazyMinnow.SALSA;

public class PlayerSleepControl : MonoBehaviour
{

    public Animator playerAni;
    public SkinnedMeshRenderer EyeRender;
    public PlayerAniController.PlayerType PlayerType;
    public RandomEyes3D RandomEyesSet;

    /// <summary>
    /// Copy of the stored sleep flag taken in OnEnable and used only for blinking and the immediate
    /// animator update; the blend-shape branches below read PlayerPrefsKey.PlayerIsSleep again
    /// instead.
    /// </summary>
    private bool IsSleep;

    void OnEnable()
    {

        IsSleep = PlayerPrefsKey.PlayerIsSleep;

        if (RandomEyesSet != null)
        {
            if (IsSleep)
            {
                RandomEyesSet.SetBlink(false);
            }
            else
            {
                RandomEyesSet.SetBlink(true);
            }
        }

        // Clears any SetState call still pending from an earlier enable, so a stale deferred
        // update cannot fire after this one.
        CancelInvoke();

        if ((PlayerType == PlayerAniController.PlayerType.Bird) || (PlayerType == PlayerAniController.PlayerType.Parrot))
        {
            SetRenderState();
        }
        else if (playerAni && playerAni.isInitialized)
        {

            playerAni.SetBool("Sleep", IsSleep);

        }
        else if (playerAni && !playerAni.isInitialized)
        {

            // The method is called by name, so renaming SetState silently stops this deferred
            // update; SetState reads the stored flag again when it runs rather than using IsSleep.
            Invoke("SetState", 0.5f);
        }

        if (PlayerType == PlayerAniController.PlayerType.Dog)
        {
            // Only dog models whose animator object name contains one of these substrings get the
            // blend shape; other dogs are left unchanged.
            if (playerAni.gameObject.name.Contains("BullDog") || playerAni.gameObject.name.Contains("Cocker") || playerAni.gameObject.name.Contains("Malamute") || playerAni.gameObject.name.Contains("Sichu"))
            {
                if (PlayerPrefsKey.PlayerIsSleep)
                {
                    EyeRender.SetBlendShapeWeight(0, 100);
                }
                else
                {
                    EyeRender.SetBlendShapeWeight(0, 0);
                }
            }
        }
        else if (PlayerType == PlayerAniController.PlayerType.HuskyDog)
        {
            if (PlayerPrefsKey.PlayerIsSleep)
            {
                EyeRender.SetBlendShapeWeight(18, 100);
            }
            else
            {
                EyeRender.SetBlendShapeWeight(18, 0);
            }
        }
        else if (PlayerType == PlayerAniController.PlayerType.Basset)
        {
            if (PlayerPrefsKey.PlayerIsSleep)
            {
                EyeRender.SetBlendShapeWeight(10, 100);
            }
            else
            {
                EyeRender.SetBlendShapeWeight(10, 0);
            }
        }
        else if (PlayerType == PlayerAniController.PlayerType.PuppyAndChick)
        {
            // Tells the puppy from the chick by this component's own object name, not the
            // animator's; any name without "Puppy" takes the chick's shape index.
            if (gameObject.name.Contains("Puppy"))
            {
                if (PlayerPrefsKey.PlayerIsSleep)
                {
                    EyeRender.SetBlendShapeWeight(18, 100);
                }
                else
                {
                    EyeRender.SetBlendShapeWeight(18, 0);
                }
            }
            else
            {
                if (PlayerPrefsKey.PlayerIsSleep)
                {
                    EyeRender.SetBlendShapeWeight(8, 100);
                }
                else
                {
                    EyeRender.SetBlendShapeWeight(8, 0);
                }
            }
        }
    }

    private void SetState()
    {

        playerAni.SetBool("Sleep", PlayerPrefsKey.PlayerIsSleep);
    }

    /// <summary>
    /// Loads an eye material from Resources and writes it into the renderer: the sleep material
    /// while asleep, otherwise the material at the saved "PlayerEye" path, or "Eye/Eye_1" when no
    /// path is saved. Does nothing if no eye renderer is assigned.
    /// </summary>
    public void SetRenderState()
    {

        string PlayerEye = PlayerPrefs.GetString("PlayerEye", string.Empty);

        if (EyeRender)
        {
            if (string.IsNullOrEmpty(PlayerEye))
            {
                if (PlayerPrefsKey.PlayerIsSleep)
                {
                    // The slot replaced is index 1 when the renderer has two or more materials and
                    // index 0 otherwise; for example, a renderer with materials [body, eye] gets
                    // slot 1 swapped. The array must be assigned back because Unity's materials
                    // getter returns a copy.
                    var mats = EyeRender.materials;
                    if (mats.Length > 1)
                    {
                        mats[1] = Resources.Load("Eye/Eye_Sleep", typeof(Material)) as Material;
                        EyeRender.materials = mats;

                    }
                    else
                    {
                        mats[0] = Resources.Load("Eye/Eye_Sleep", typeof(Material)) as Material;
                        EyeRender.materials = mats;
                    }
                }
                else
                {
                    var mats = EyeRender.materials;

                    if (mats.Length > 1)
                    {
                        mats[1] = Resources.Load("Eye/Eye_1", typeof(Material)) as Material;
                        EyeRender.materials = mats;

                    }
                    else
                    {
                        mats[0] = Resources.Load("Eye/Eye_1", typeof(Material)) as Material;
                        EyeRender.materials = mats;
                    }
                }
            }
            else
            {
                // Even with a saved eye, sleeping still uses the shared sleep material; the saved
                // path is used only when awake.
                if (PlayerPrefsKey.PlayerIsSleep)
                {
                    var mats = EyeRender.materials;
                    if (mats.Length > 1)
                    {
                        mats[1] = Resources.Load("Eye/Eye_Sleep", typeof(Material)) as Material;
                        EyeRender.materials = mats;

                    }
                    else
                    {
                        mats[0] = Resources.Load("Eye/Eye_Sleep", typeof(Material)) as Material;
                        EyeRender.materials = mats;
                    }
                }
                else
                {
                    var mats = EyeRender.materials;

                    if (mats.Length > 1)
                    {
                        mats[1] = Resources.Load(PlayerEye, typeof(Material)) as Material;
                        EyeRender.materials = mats;

                    }
                    else
                    {
                        mats[0] = Resources.Load(PlayerEye, typeof(Material)) as Material;
                        EyeRender.materials = mats;
                    }
                }
            }
        }
    }
}
