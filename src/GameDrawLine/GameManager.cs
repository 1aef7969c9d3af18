using UnityEngine;

namespace GameDrawLine
{
    /// <summary>
    /// The draw-line round. is_rune is its run flag: UIEvents clears it to pause the round behind
    /// the exit prompt and sets it again to resume.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public bool is_rune = true;
    }
}
