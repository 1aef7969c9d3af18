/*
 * Turns mouse presses and touch starts into notes on an 88-key layout of 52 white and 36 black
 * keys, and handles the mouse release. Update converts each press to GUI coordinates and passes it
 * to PressKeyAt. PressKeyAt hit-tests the key rects and hands the chosen key index, 0 to 87, to
 * PlayKey. PressKeyAt and PlayKey reach the per-key fields (rects, played flags, voice toggles and
 * sound objects) by building their names and looking them up by reflection through KeyField, so
 * those names must follow the patterns exactly. MouseUpMethod clears every key's played flag so
 * keys can sound again, and unless sustain is on it turns all 176 voices down to NoteOffVol when
 * any of them is playing.
 */
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;

    public partial class PianoTouchScript_v01 : MonoBehaviour
    {
    
// ///////////////////////////////////////////////////////////////////////////////////////////
// MOUSE EVENT

// Presses are read in GUI space (y down), against the key rects OnGUI laid out on its last pass.
// A press on a key plays it once; a release of the mouse calls MouseUpMethod.
void Update()
{
    // The mouse press is handled before touches. If a mouse press and a touch start land on the
    // same key in one frame, the later PressKeyAt call finds that key's played flag already set
    // and plays nothing.
    if (Input.GetMouseButtonDown(0))
    {
        // Input.mousePosition counts y up from the bottom of the screen, while the GUI rects count
        // y down from the top, so y is flipped. On a screen 1080 pixels high, a click at y=1000
        // becomes 80.
        mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        // The converted point is also kept in the mouse field. Only the press itself is checked,
        // so dragging onto another key while the button is held plays nothing.
        PressKeyAt(mouse);
    }
    // Each of up to ten fingers keeps its own position slot.
    for (fingerID = 0; fingerID < Input.touchCount && fingerID < 10; fingerID++)
    {
        // fingerID is this touch's index in the current frame's touch list, not Touch.fingerId, so
        // the slot a finger lands in follows its place in that list. fingerID is a class field and
        // keeps the loop's end value after Update returns.
        Touch touch = Input.GetTouch(fingerID);
        // A key is played only in the frame a touch begins. Holding or moving the finger never
        // retriggers a key, and a touch ending does nothing in this loop.
        if (touch.phase != TouchPhase.Began) continue;
        // This is the same y flip as the mouse press, so touches and clicks are tested against the
        // same GUI-space rects.
        Vector2 pos = new Vector2(touch.position.x, Screen.height - touch.position.y);
        // Slot numbers are the index plus one: index 0 fills fingerPos1 and index 8 fills
        // fingerPos9.
        switch (fingerID)
        {
        case 0: fingerPos1 = pos; break;
        case 1: fingerPos2 = pos; break;
        case 2: fingerPos3 = pos; break;
        case 3: fingerPos4 = pos; break;
        case 4: fingerPos5 = pos; break;
        case 5: fingerPos6 = pos; break;
        case 6: fingerPos7 = pos; break;
        case 7: fingerPos8 = pos; break;
        case 8: fingerPos9 = pos; break;
        // The default case is reached only by index 9, because the loop stops below 10.
        default: fingerPos10 = pos; break;
        }
        // Each beginning touch is tested on its own, so several fingers that start together in one
        // frame can play several different keys.
        PressKeyAt(pos);
    }
    // In this code the only call to MouseUpMethod is here, from a left-button release. A touch
    // ending does not clear the flags itself, so a key touched once stays blocked until a mouse-up
    // arrives.
    if (Input.GetMouseButtonUp(0))
    {
        MouseUpMethod();
    }
}

// Black keys lie over the white keys' upper half, so they are tried first. White key i owns
// Rect{i} and RectTop{i}, playedSound{i} and Sound{i}/Sound{i}x; black key j owns Rect{j}b and
// index 52 + j.
void PressKeyAt(Vector2 pos)
{
    // Black keys 0 to 35 are tested. Each Rect{j}b must exist as a non-public instance Rect field,
    // because the lookup result is unboxed with no null check; a missing name makes GetValue run
    // on null.
    for (int j = 0; j < 36; j++)
    {
        if (((Rect)KeyField("Rect" + j + "b").GetValue(this)).Contains(pos))
        {
            // Black key j becomes key index 52 + j, so black keys take 52 to 87 after white keys 0
            // to 51. For example, a hit on Rect3b calls PlayKey(55).
            PlayKey(52 + j);
            // Returning on the first hit means one press plays at most one key. Without it, a
            // point under a black key would also play the white key beneath it.
            return;
        }
    }
    // White keys are reached only when no black rect contained the point.
    for (int i = 0; i < 52; i++)
    {
        // RectTop{i} is optional. A missing field comes back null, and the short-circuit then
        // skips it, so that white key is tested on Rect{i} alone.
        FieldInfo top = KeyField("RectTop" + i);
        // && binds tighter than ||, so this reads: Rect{i} contains the point, or RectTop{i}
        // exists and contains it.
        if (((Rect)KeyField("Rect" + i).GetValue(this)).Contains(pos) || top != null && ((Rect)top.GetValue(this)).Contains(pos))
        {
            // A white key's index is its position i, which keeps 0 to 51 free of the black-key
            // range.
            PlayKey(i);
            return;
        }
    }
}

// A key already down is not played again until MouseUpMethod clears its flag. The key's two
// voices take turns (Note{n} names the next: 1 is Sound{n}, 2 is Sound{n}x), so a key pressed
// again while its note still sounds starts the other voice. The pitch is the key's semitone on
// the 88-key keyboard (lowest key 0) moved by the instrument's and the transpose offsets.
void PlayKey(int key)
{
    // Key 0's fields carry no number (playedSound, Note, Sound, Soundx). Key 5 uses playedSound5,
    // Note5, Sound5 and Sound5x.
    string n = key == 0 ? "" : key.ToString();
    FieldInfo played = KeyField("playedSound" + n);
    // The flag is set before the sound starts and stays set until MouseUpMethod, so pressing the
    // key again before a release does nothing.
    if ((bool)played.GetValue(this)) return;
    played.SetValue(this, true);
    // Note{n} is read and written by reflection and unboxed as int, so it must be a non-public int
    // field; any other type fails the cast.
    FieldInfo note = KeyField("Note" + n);
    // Only the value 1 selects the plain voice. Any other value, including an int field's default
    // 0, selects the x voice.
    bool first = (int)note.GetValue(this) == 1;
    // The toggle flips before the source is chosen, so the next press after a release picks the
    // other voice.
    note.SetValue(this, first ? 2 : 1);
    // Trace: with Note5 == 1, this plays Sound5 and Note5 becomes 2; the next press plays Sound5x
    // and sets Note5 back to 1. The chosen field must hold a GameObject that has an AudioSource.
    AudioSource source = ((GameObject)KeyField(first ? "Sound" + n : "Sound" + n + "x").GetValue(this)).GetComponent<AudioSource>();
    // Volume is set on every play. This undoes any NoteOffVol that MouseUpMethod left on this
    // voice.
    source.volume = CurrentVol;
    // Pitch is a playback-rate factor of 2^(semitones/12). Key 12 with both offsets 0 gives
    // 2^(12/12) = 2, one octave above the clip, and key 0 with offsets summing to -12 gives 0.5.
    // Dividing by 12f keeps the division in floating point even if the offsets are integers.
    source.pitch = Mathf.Pow(2f, (Semitone(key) + OctaveOffset + TransposeOffset) / 12f);
    // Play restarts a source that is already playing. Alternating the two voices lets the previous
    // note keep ringing while the new one starts.
    source.Play();
}

// White key i is the (i % 7)th of A B C D E F G in octave i / 7. Black key j sits a semitone above
// the white key its rect starts over: Rect0b over white key 0, then 2,3 | 5,6,7 every 7 keys.
static int Semitone(int key)
{
    // Trace of the white-key position: key 52 gives 0; key 53 gives 0*7 + 2 = 2; key 58 gives 1*7
    // + 2 = 9; key 87 gives 6*7 + 7 = 49. From key 53 on, black keys repeat in groups of five,
    // each group spanning seven white keys.
    int white = key < 52 ? key : key == 52 ? 0 : (key - 53) / 5 * 7 + new[] { 2, 3, 5, 6, 7 }[(key - 53) % 5];
    // Trace: white key 9 is in octave 1 at position 2, giving 12 + 3 = 15. Black key 53 sits on
    // white 2, giving 0 + 3 + 1 = 4. White key 51 gives 84 + 3 = 87, the top of the 0 to 87 range.
    // Black key 87 sits on white 49, giving 84 + 0 + 1 = 85.
    return white / 7 * 12 + new[] { 0, 2, 3, 5, 7, 8, 10 }[white % 7] + (key < 52 ? 0 : 1);
}

/// <summary>
/// Returns this class's non-public instance field with exactly that name, or null when there is
/// none; a public field of the same name is not found. Nothing is cached, so one press that misses
/// every key performs 36 + 2*52 = 140 lookups in PressKeyAt.
/// </summary>
static FieldInfo KeyField(string name)
{
    // GetField returns null instead of throwing for an unknown name. Of the callers shown, only
    // the RectTop check tests for null; the others use the result directly.
    return typeof(PianoTouchScript_v01).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
}

/// <summary>
/// Runs on mouse release. It clears the 88 played flags (playedSound and playedSound1 to
/// playedSound87), one per key index 0 to 87. Then, unless sustain is set, it checks whether any of
/// the 176 voices (Sound to Sound87, Soundx to Sound87x) is playing, and if one is, it sets every
/// voice's volume to NoteOffVol. The release is global: one mouse-up lowers notes from all keys,
/// including keys started by touches, not just the last key pressed.
/// </summary>
void MouseUpMethod()
{
    // In this file only this method clears the played flags. A flag dropped from this list would
    // leave its key silent after its first press.
    playedSound = false;
    playedSound1 = false;
    playedSound2 = false;
    playedSound3 = false;
    playedSound4 = false;
    playedSound5 = false;
    playedSound6 = false;
    playedSound7 = false;
    playedSound8 = false;
    playedSound9 = false;
    playedSound10 = false;
    playedSound11 = false;
    playedSound12 = false;
    playedSound13 = false;
    playedSound14 = false;
    playedSound15 = false;
    playedSound16 = false;
    playedSound17 = false;
    playedSound18 = false;
    playedSound19 = false;
    playedSound20 = false;
    playedSound21 = false;
    playedSound22 = false;
    playedSound23 = false;
    playedSound24 = false;
    playedSound25 = false;
    playedSound26 = false;
    playedSound27 = false;
    playedSound28 = false;
    playedSound29 = false;
    playedSound30 = false;
    playedSound31 = false;
    playedSound32 = false;
    playedSound33 = false;
    playedSound34 = false;
    playedSound35 = false;
    playedSound36 = false;
    playedSound37 = false;
    playedSound38 = false;
    playedSound39 = false;
    playedSound40 = false;
    playedSound41 = false;
    playedSound42 = false;
    playedSound43 = false;
    playedSound44 = false;
    playedSound45 = false;
    playedSound46 = false;
    playedSound47 = false;
    playedSound48 = false;
    playedSound49 = false;
    playedSound50 = false;
    playedSound51 = false;
    playedSound52 = false;
    playedSound53 = false;
    playedSound54 = false;
    playedSound55 = false;
    playedSound56 = false;
    playedSound57 = false;
    playedSound58 = false;
    playedSound59 = false;
    playedSound60 = false;
    playedSound61 = false;
    playedSound62 = false;
    playedSound63 = false;
    playedSound64 = false;
    playedSound65 = false;
    playedSound66 = false;
    playedSound67 = false;
    playedSound68 = false;
    playedSound69 = false;
    playedSound70 = false;
    playedSound71 = false;
    playedSound72 = false;
    playedSound73 = false;
    playedSound74 = false;
    playedSound75 = false;
    playedSound76 = false;
    playedSound77 = false;
    playedSound78 = false;
    playedSound79 = false;
    playedSound80 = false;
    playedSound81 = false;
    playedSound82 = false;
    playedSound83 = false;
    playedSound84 = false;
    playedSound85 = false;
    playedSound86 = false;
    // From here every key can play again on its next press, whether or not sustain is on.
    playedSound87 = false;
// check if any sound is still plying
// if so - lower the volumes
if (!sustain)
{
    // With sustain on, the flags are still cleared but every voice keeps its current volume and
    // rings on. The || chain stops at the first playing voice it finds.
    if (Sound.GetComponent<AudioSource>().GetComponent<AudioSource>().isPlaying || Sound1.GetComponent<AudioSource>().isPlaying || Sound2.GetComponent<AudioSource>().isPlaying
        || Sound3.GetComponent<AudioSource>().isPlaying || Sound4.GetComponent<AudioSource>().isPlaying || Sound5.GetComponent<AudioSource>().isPlaying || Sound6.GetComponent<AudioSource>().isPlaying
         || Sound7.GetComponent<AudioSource>().isPlaying || Sound8.GetComponent<AudioSource>().isPlaying || Sound9.GetComponent<AudioSource>().isPlaying || Sound10.GetComponent<AudioSource>().isPlaying
         || Sound11.GetComponent<AudioSource>().isPlaying || Sound12.GetComponent<AudioSource>().isPlaying || Sound13.GetComponent<AudioSource>().isPlaying || Sound14.GetComponent<AudioSource>().isPlaying
         || Sound15.GetComponent<AudioSource>().isPlaying || Sound16.GetComponent<AudioSource>().isPlaying || Sound17.GetComponent<AudioSource>().isPlaying || Sound18.GetComponent<AudioSource>().isPlaying
         || Sound19.GetComponent<AudioSource>().isPlaying || Sound20.GetComponent<AudioSource>().isPlaying || Sound21.GetComponent<AudioSource>().isPlaying || Sound22.GetComponent<AudioSource>().isPlaying
         || Sound23.GetComponent<AudioSource>().isPlaying || Sound24.GetComponent<AudioSource>().isPlaying || Sound25.GetComponent<AudioSource>().isPlaying || Sound26.GetComponent<AudioSource>().isPlaying
         || Sound27.GetComponent<AudioSource>().isPlaying || Sound28.GetComponent<AudioSource>().isPlaying || Sound29.GetComponent<AudioSource>().isPlaying || Sound30.GetComponent<AudioSource>().isPlaying
         || Sound31.GetComponent<AudioSource>().isPlaying || Sound32.GetComponent<AudioSource>().isPlaying || Sound33.GetComponent<AudioSource>().isPlaying || Sound34.GetComponent<AudioSource>().isPlaying
         || Sound35.GetComponent<AudioSource>().isPlaying || Sound36.GetComponent<AudioSource>().isPlaying || Sound37.GetComponent<AudioSource>().isPlaying || Sound38.GetComponent<AudioSource>().isPlaying
         || Sound39.GetComponent<AudioSource>().isPlaying || Sound40.GetComponent<AudioSource>().isPlaying || Sound41.GetComponent<AudioSource>().isPlaying || Sound42.GetComponent<AudioSource>().isPlaying
         || Sound43.GetComponent<AudioSource>().isPlaying || Sound44.GetComponent<AudioSource>().isPlaying || Sound45.GetComponent<AudioSource>().isPlaying || Sound46.GetComponent<AudioSource>().isPlaying
         || Sound47.GetComponent<AudioSource>().isPlaying || Sound48.GetComponent<AudioSource>().isPlaying || Sound49.GetComponent<AudioSource>().isPlaying || Sound50.GetComponent<AudioSource>().isPlaying
         || Sound51.GetComponent<AudioSource>().isPlaying || Sound52.GetComponent<AudioSource>().isPlaying || Sound53.GetComponent<AudioSource>().isPlaying || Sound54.GetComponent<AudioSource>().isPlaying
         || Sound55.GetComponent<AudioSource>().isPlaying || Sound56.GetComponent<AudioSource>().isPlaying || Sound57.GetComponent<AudioSource>().isPlaying || Sound58.GetComponent<AudioSource>().isPlaying
         || Sound59.GetComponent<AudioSource>().isPlaying || Sound60.GetComponent<AudioSource>().isPlaying || Sound61.GetComponent<AudioSource>().isPlaying || Sound62.GetComponent<AudioSource>().isPlaying
         || Sound63.GetComponent<AudioSource>().isPlaying || Sound64.GetComponent<AudioSource>().isPlaying || Sound65.GetComponent<AudioSource>().isPlaying || Sound66.GetComponent<AudioSource>().isPlaying
         || Sound67.GetComponent<AudioSource>().isPlaying || Sound68.GetComponent<AudioSource>().isPlaying || Sound69.GetComponent<AudioSource>().isPlaying || Sound70.GetComponent<AudioSource>().isPlaying
         || Sound71.GetComponent<AudioSource>().isPlaying || Sound72.GetComponent<AudioSource>().isPlaying || Sound73.GetComponent<AudioSource>().isPlaying || Sound74.GetComponent<AudioSource>().isPlaying
         || Sound75.GetComponent<AudioSource>().isPlaying || Sound76.GetComponent<AudioSource>().isPlaying || Sound77.GetComponent<AudioSource>().isPlaying || Sound78.GetComponent<AudioSource>().isPlaying
         || Sound79.GetComponent<AudioSource>().isPlaying || Sound80.GetComponent<AudioSource>().isPlaying || Sound81.GetComponent<AudioSource>().isPlaying || Sound82.GetComponent<AudioSource>().isPlaying
         || Sound83.GetComponent<AudioSource>().isPlaying || Sound84.GetComponent<AudioSource>().isPlaying || Sound85.GetComponent<AudioSource>().isPlaying || Sound86.GetComponent<AudioSource>().isPlaying
         || Sound87.GetComponent<AudioSource>().isPlaying || Soundx.GetComponent<AudioSource>().isPlaying || Sound1x.GetComponent<AudioSource>().isPlaying || Sound2x.GetComponent<AudioSource>().isPlaying
         || Sound3x.GetComponent<AudioSource>().isPlaying || Sound4x.GetComponent<AudioSource>().isPlaying || Sound5x.GetComponent<AudioSource>().isPlaying || Sound6x.GetComponent<AudioSource>().isPlaying
         || Sound7x.GetComponent<AudioSource>().isPlaying || Sound8x.GetComponent<AudioSource>().isPlaying || Sound9x.GetComponent<AudioSource>().isPlaying || Sound10x.GetComponent<AudioSource>().isPlaying
         || Sound11x.GetComponent<AudioSource>().isPlaying || Sound12x.GetComponent<AudioSource>().isPlaying || Sound13x.GetComponent<AudioSource>().isPlaying || Sound14x.GetComponent<AudioSource>().isPlaying
         || Sound15x.GetComponent<AudioSource>().isPlaying || Sound16x.GetComponent<AudioSource>().isPlaying || Sound17x.GetComponent<AudioSource>().isPlaying || Sound18x.GetComponent<AudioSource>().isPlaying
         || Sound19x.GetComponent<AudioSource>().isPlaying || Sound20x.GetComponent<AudioSource>().isPlaying || Sound21x.GetComponent<AudioSource>().isPlaying || Sound22x.GetComponent<AudioSource>().isPlaying
         || Sound23x.GetComponent<AudioSource>().isPlaying || Sound24x.GetComponent<AudioSource>().isPlaying || Sound25x.GetComponent<AudioSource>().isPlaying || Sound26x.GetComponent<AudioSource>().isPlaying
         || Sound27x.GetComponent<AudioSource>().isPlaying || Sound28x.GetComponent<AudioSource>().isPlaying || Sound29x.GetComponent<AudioSource>().isPlaying || Sound30x.GetComponent<AudioSource>().isPlaying
         || Sound31x.GetComponent<AudioSource>().isPlaying || Sound32x.GetComponent<AudioSource>().isPlaying || Sound33x.GetComponent<AudioSource>().isPlaying || Sound34x.GetComponent<AudioSource>().isPlaying
         || Sound35x.GetComponent<AudioSource>().isPlaying || Sound36x.GetComponent<AudioSource>().isPlaying || Sound37x.GetComponent<AudioSource>().isPlaying || Sound38x.GetComponent<AudioSource>().isPlaying
         || Sound39x.GetComponent<AudioSource>().isPlaying || Sound40x.GetComponent<AudioSource>().isPlaying || Sound41x.GetComponent<AudioSource>().isPlaying || Sound42x.GetComponent<AudioSource>().isPlaying
         || Sound43x.GetComponent<AudioSource>().isPlaying || Sound44x.GetComponent<AudioSource>().isPlaying || Sound45x.GetComponent<AudioSource>().isPlaying || Sound46x.GetComponent<AudioSource>().isPlaying
         || Sound47x.GetComponent<AudioSource>().isPlaying || Sound48x.GetComponent<AudioSource>().isPlaying || Sound49x.GetComponent<AudioSource>().isPlaying || Sound50x.GetComponent<AudioSource>().isPlaying
         || Sound51x.GetComponent<AudioSource>().isPlaying || Sound52x.GetComponent<AudioSource>().isPlaying || Sound53x.GetComponent<AudioSource>().isPlaying || Sound54x.GetComponent<AudioSource>().isPlaying
         || Sound55x.GetComponent<AudioSource>().isPlaying || Sound56x.GetComponent<AudioSource>().isPlaying || Sound57x.GetComponent<AudioSource>().isPlaying || Sound58x.GetComponent<AudioSource>().isPlaying
         || Sound59x.GetComponent<AudioSource>().isPlaying || Sound60x.GetComponent<AudioSource>().isPlaying || Sound61x.GetComponent<AudioSource>().isPlaying || Sound62x.GetComponent<AudioSource>().isPlaying
         || Sound63x.GetComponent<AudioSource>().isPlaying || Sound64x.GetComponent<AudioSource>().isPlaying || Sound65x.GetComponent<AudioSource>().isPlaying || Sound66x.GetComponent<AudioSource>().isPlaying
         || Sound67x.GetComponent<AudioSource>().isPlaying || Sound68x.GetComponent<AudioSource>().isPlaying || Sound69x.GetComponent<AudioSource>().isPlaying || Sound70x.GetComponent<AudioSource>().isPlaying
         || Sound71x.GetComponent<AudioSource>().isPlaying || Sound72x.GetComponent<AudioSource>().isPlaying || Sound73x.GetComponent<AudioSource>().isPlaying || Sound74x.GetComponent<AudioSource>().isPlaying
         || Sound75x.GetComponent<AudioSource>().isPlaying || Sound76x.GetComponent<AudioSource>().isPlaying || Sound77x.GetComponent<AudioSource>().isPlaying || Sound78x.GetComponent<AudioSource>().isPlaying
         || Sound79x.GetComponent<AudioSource>().isPlaying || Sound80x.GetComponent<AudioSource>().isPlaying || Sound81x.GetComponent<AudioSource>().isPlaying || Sound82x.GetComponent<AudioSource>().isPlaying
         || Sound83x.GetComponent<AudioSource>().isPlaying || Sound84x.GetComponent<AudioSource>().isPlaying || Sound85x.GetComponent<AudioSource>().isPlaying || Sound86x.GetComponent<AudioSource>().isPlaying
         || Sound87x.GetComponent<AudioSource>().isPlaying
         )
    {
        // Every voice is lowered, silent ones included. This does not carry into later notes,
        // because PlayKey sets CurrentVol before each Play. Voices are not stopped; they go on at
        // the lower volume until their clips end.
        Sound.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound1.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound2.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound3.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound4.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound5.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound6.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound7.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound8.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound9.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound10.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound11.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound12.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound13.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound14.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound15.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound16.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound17.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound18.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound19.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound20.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound21.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound22.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound23.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound24.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound25.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound26.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound27.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound28.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound29.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound30.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound31.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound32.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound33.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound34.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound35.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound36.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound37.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound38.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound39.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound40.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound41.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound42.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound43.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound44.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound45.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound46.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound47.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound48.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound49.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound50.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound51.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound52.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound53.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound54.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound55.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound56.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound57.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound58.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound59.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound60.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound61.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound62.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound63.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound64.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound65.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound66.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound67.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound68.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound69.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound70.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound71.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound72.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound73.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound74.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound75.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound76.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound77.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound78.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound79.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound80.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound81.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound82.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound83.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound84.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound85.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound86.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound87.GetComponent<AudioSource>().volume = NoteOffVol;
        // The x voices get the same treatment, so both voices of a key are lowered whichever one
        // is sounding.
        Soundx.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound1x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound2x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound3x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound4x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound5x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound6x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound7x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound8x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound9x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound10x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound11x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound12x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound13x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound14x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound15x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound16x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound17x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound18x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound19x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound20x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound21x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound22x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound23x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound24x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound25x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound26x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound27x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound28x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound29x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound30x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound31x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound32x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound33x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound34x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound35x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound36x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound37x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound38x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound39x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound40x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound41x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound42x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound43x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound44x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound45x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound46x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound47x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound48x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound49x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound50x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound51x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound52x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound53x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound54x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound55x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound56x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound57x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound58x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound59x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound60x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound61x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound62x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound63x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound64x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound65x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound66x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound67x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound68x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound69x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound70x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound71x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound72x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound73x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound74x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound75x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound76x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound77x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound78x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound79x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound80x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound81x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound82x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound83x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound84x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound85x.GetComponent<AudioSource>().volume = NoteOffVol;
        Sound86x.GetComponent<AudioSource>().volume = NoteOffVol;
        // A later press restores CurrentVol only on the voice it starts. The key's other voice
        // stays at NoteOffVol until its own next turn.
        Sound87x.GetComponent<AudioSource>().volume = NoteOffVol;
    }
}
}//MouseUpMethod

}
