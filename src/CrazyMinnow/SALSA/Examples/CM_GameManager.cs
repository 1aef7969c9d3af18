using System;
using UnityEngine;

/**
 * <summary>
 * Exmaple 16 to demonstrate an implimentation of 3rd party
 * dialog solutions controlling SALSA. This class is the main
 * controller between the dialog system and salsa waypoints.
 * It's really just a handoff from one to the other. This 
 * exists just to allow the dialog system and salsa to be 100%
 * ignorant of each other, and we can treat them like separate
 * components for our own purpose here, but use cohesively as in-game.
 * We also use it as a input manager as part of this exmaple.
 * THis class would not exist in a real implimentation.
 * </summary>
 */
namespace CrazyMinnow.SALSA.Examples
{
	/// <summary>
	/// Serializable, so responses can be edited inline inside the NPC dialog arrays in the
	/// inspector.
	/// </summary>
	[Serializable]
	public class CM_PlayerResponse
	{
		public GameObject player;
		public string     playerText;
		public AudioClip  playerAudio;
		public int        npcDialogIndex;
		public bool       endDialog;
	}
	
	[Serializable]
	public class CM_NPCDialog
	{
		public GameObject        npc;               // NPC to use, one will be null
		public string            npcText;           // NPC dialog text
		public AudioClip         npcAudio;          // Clip to play on NPC for audio
		public CM_PlayerResponse[] playerResponse;     // Reponse or responses to build
		public bool               endDialog;         // Stop and close dialog flag from data.
	}
	
    /// <summary>
    /// All three references must be assigned in the inspector, because the reset button calls each
    /// of them without a null check.
    /// </summary>
    public class CM_GameManager : MonoBehaviour
    {
		public CM_DialogSystem dialogSystem;        // Exmaple dialog system
		public CM_SalsaWaypoints spiderWaypoints;   // Spider salsa waypoints
		public CM_SalsaWaypoints boxheadWaypoints;  // Boxhead salsa waypoints
		
		
		/**
		 * <summary>Exmple GUI buttons and extra layout GUI</summary>
		 */
        void OnGUI()
        {
    		// The button sits 55 px above the bottom edge, so it stays bottom-left at any screen
    		// height with a 20 px margin below its 35 px height.
    		if(GUI.Button(new Rect(20, Screen.height-55, 75, 35), "Reset"))
    		{
    			// OnGUI runs several times a frame, but GUI.Button returns true only on the click
    			// event, so this resets once per click.
    			spiderWaypoints.ResetSalsaWaypoints();
    			boxheadWaypoints.ResetSalsaWaypoints();
				dialogSystem.ResetDialog();
    		}
        }
    }
}
