/*
 * Draws the on-screen piano keyboard and its header controls with Unity's immediate-mode GUI, and
 * applies header clicks to the shared playback state. Each call runs top to bottom. First the
 * header and its two sliders, whose zoom (keys) and scroll (hSliderValue) values feed every key
 * rectangle computed later in the same call. Then the sustain and instrument buttons, then the
 * layout of 52 white and 36 black keys with their uncovered top areas, and last the key textures.
 * Selecting an instrument puts one clip on 176 AudioSource objects, sets OctaveOffset and
 * CurrentVol, and leaves exactly one of inst1, inst2 and inst3 true. The playedSound flags are
 * only read here, to pick pressed or released images, while the Rect fields written here keep the
 * last computed layout after the call returns.
 */
using UnityEngine;

public partial class PianoTouchScript_v01 : MonoBehaviour
{
    /// <summary>
    /// Unity calls OnGUI once for each GUI event, which is often several times per frame for
    /// layout, repaint and input events. Every rectangle here is therefore rebuilt on every call
    /// from the current W, H, yOffset, keys and hSliderValue. A change to any of those inputs shows
    /// up on the next event without extra bookkeeping. Because the key rectangles are fields rather
    /// than locals, they hold the most recent layout between calls.
    /// </summary>
    void OnGUI()
    {

        // The header strip spans the full width W and is yOffset tall. Every key rectangle below
        // starts at y = yOffset or lower, so the header and the keyboard never overlap vertically.
        // The header is drawn first so the sliders and buttons placed inside its height paint on
        // top of it.
        RectHead = new Rect(0, 0, W, yOffset);
        // GUI.DrawTexture stretches the texture to fill the rectangle by default, so the header
        // image is resized to whatever W and yOffset hold at the time of this call.
        GUI.DrawTexture(RectHead, Header);
        // Assigning to GUI.skin changes the active skin object, so this thumb style stays in
        // effect for every horizontal slider drawn after it, including both sliders just below. It
        // is reapplied on every call before the sliders are drawn, so they never fall back to the
        // skin's previous thumb.
        GUI.skin.horizontalSliderThumb = style;

        // This slider is a pixel scroll offset that is subtracted from every key's x, not a key
        // index. Its upper bound, W * 52 / keys, is the width of all 52 white keys at the current
        // zoom, minus one screen. At the right end, the last white key's right edge meets the
        // screen's right edge. For example, with W = 1000 and keys = 10, each white key is 100
        // wide, the keyboard is 5200 wide, and the range is 0..4200. The bound reads keys before
        // `keys = vSliderValue` below updates it, so a zoom change reaches this range on the next GUI event.
        hSliderValue = GUI.HorizontalSlider(new Rect(yOffset / 4, yOffset / 2 - yOffset / 10, W / 5, 40), hSliderValue, 0, W * 52 / keys - W);

        // Zoom slider: its value is the number of white keys that fit across the screen width,
        // from 5 (widest keys) to 20 (narrowest). Its rectangle mirrors the scroll slider. Both
        // are W / 5 wide and inset yOffset / 4 from their screen edge, this one from the right.
        // With W = 1000 and yOffset = 100 it spans x = 775..975 while the scroll slider spans
        // 25..225. Both sit at y = yOffset / 2 - yOffset / 10, which is 40 here, with a fixed
        // height of 40.
        vSliderValue = GUI.HorizontalSlider(new Rect(W - yOffset / 4 - W / 5, yOffset / 2 - yOffset / 10, W / 5, 40), vSliderValue, 5, 20);
        // keys is updated right after the zoom slider returns, so every key rectangle computed
        // later in this call uses the new zoom. One white key is W / keys wide: for W = 1000 that
        // is 200 at keys = 5 and 50 at keys = 20, so the 52 white keys span 10400 or 2600. Because
        // keys stays within 5..20, well below 52, the scroll range above always has a positive
        // upper bound, from 1.6 W to 9.4 W.
        keys = vSliderValue;

        // 버튼 셋업
        Rect Rect58;
        // The four header buttons share one size and height. Each is a square yOffset / 2 on a
        // side, with its top at yOffset / 2 - yOffset / 4, a quarter of yOffset, so it sits
        // vertically centred in the header. These are locals rebuilt on every call. Each one
        // serves twice: once to draw the button image, and once as the hit area of the invisible
        // GUI.Button calls further down.
        Rect Rect59;
        Rect Rect60;
        Rect Rect61;

        // The x term W / 2 - (yOffset / 4) * k - yOffset / 8, with k = 5, 2, -1, -4, puts the left
        // edges three quarter-yOffsets apart, so each button is followed by a quarter-yOffset gap.
        // For example, yOffset = 80 gives left edges at W/2 - 110, W/2 - 50, W/2 + 10 and W/2 +
        // 70, each 40 wide. The row then runs from W/2 - 110 to W/2 + 110 and stays centred on the
        // screen.
        Rect58 = new Rect((W / 2 - (yOffset / 4) * 5) - yOffset / 8, (yOffset / 2 - yOffset / 4), yOffset / 2, yOffset / 2);
        // From left to right, Rect58 is the sustain toggle and Rect59, Rect60 and Rect61 are the
        // three instrument selectors. Changing one k value above moves only that button, so the
        // gaps and the centring hold only while all four keep the same spacing of 3.
        Rect59 = new Rect((W / 2 - (yOffset / 4) * 2) - yOffset / 8, (yOffset / 2 - yOffset / 4), yOffset / 2, yOffset / 2);
        Rect60 = new Rect((W / 2 - (yOffset / 4) * -1) - yOffset / 8, (yOffset / 2 - yOffset / 4), yOffset / 2, yOffset / 2);
        Rect61 = new Rect((W / 2 - (yOffset / 4) * -4) - yOffset / 8, (yOffset / 2 - yOffset / 4), yOffset / 2, yOffset / 2);

        // The sustain image reflects the flag as it stands before this event's click is handled:
        // SustainButton_1 while sustain is true, SustainButton_2 while it is false. A toggle made
        // further down in this call therefore appears in the image on the next repaint event, not
        // in this one.
        if (sustain)
        {
            GUI.DrawTexture(Rect58, SustainButton_1);
        }
        else
        {
            GUI.DrawTexture(Rect58, SustainButton_2);
        }


        // The instrument images follow a fixed pattern: the selected instrument gets its _1
        // texture and the other two get their _2 texture. The branches are tested in the order
        // inst1, inst2, inst3, so the first true flag decides. If none of the three is set, no
        // instrument image is drawn at all, yet the three invisible buttons below still respond to
        // clicks in the same places.
        if (inst1)
        {
            GUI.DrawTexture(Rect59, Inst1Button_1);
            GUI.DrawTexture(Rect60, Inst2Button_2);
            GUI.DrawTexture(Rect61, Inst3Button_2);
        }
        else if (inst2)
        {
            GUI.DrawTexture(Rect59, Inst1Button_2);
            GUI.DrawTexture(Rect60, Inst2Button_1);
            GUI.DrawTexture(Rect61, Inst3Button_2);
        }
        else if (inst3)
        {
            GUI.DrawTexture(Rect59, Inst1Button_2);
            GUI.DrawTexture(Rect60, Inst2Button_2);
            GUI.DrawTexture(Rect61, Inst3Button_1);
        }

        // GUI.Button with an empty label and a new default GUIStyle draws no background and no
        // text, so it acts only as a click area over the image drawn above. It returns true for
        // the event in which a click on it completes, and only then is the flag changed.
        if (GUI.Button(Rect58, string.Empty, new GUIStyle()))
        {
            // The two branches together flip sustain, true to false and false to true. The else-if
            // test is the negation of the first test, so whenever control reaches it, it holds.
            if (sustain)
            {
                sustain = false;
            }
            else if (!sustain)
            {
                sustain = true;
            }
        }

        // First instrument selector. The three flags are set so that exactly one is true, which
        // the image branches above rely on to highlight a single button. Clicking the button that
        // is already selected is not skipped; it repeats the whole reassignment.
        if (GUI.Button(Rect59, string.Empty, new GUIStyle()))
        {
            inst1 = true;
            inst2 = false;
            inst3 = false;

            // The offset is copied outright, replacing whatever earlier selection stored, and is
            // not read again anywhere in OnGUI.
            OctaveOffset = Inst1Offset;

            // Every object in the first group (Sound, then Sound1 through Sound87, 88 in all) gets
            // the same clip, Instrument1. Each object must carry an AudioSource. If one does not,
            // GetComponent returns null, the assignment throws, and the rest of this handler is
            // skipped for that event, including the later sources and CurrentVol.
            Sound.GetComponent<AudioSource>().clip = Instrument1;
            Sound1.GetComponent<AudioSource>().clip = Instrument1;
            Sound2.GetComponent<AudioSource>().clip = Instrument1;
            Sound3.GetComponent<AudioSource>().clip = Instrument1;
            Sound4.GetComponent<AudioSource>().clip = Instrument1;
            Sound5.GetComponent<AudioSource>().clip = Instrument1;
            Sound6.GetComponent<AudioSource>().clip = Instrument1;
            Sound7.GetComponent<AudioSource>().clip = Instrument1;
            Sound8.GetComponent<AudioSource>().clip = Instrument1;
            Sound9.GetComponent<AudioSource>().clip = Instrument1;
            Sound10.GetComponent<AudioSource>().clip = Instrument1;
            Sound11.GetComponent<AudioSource>().clip = Instrument1;
            Sound12.GetComponent<AudioSource>().clip = Instrument1;
            Sound13.GetComponent<AudioSource>().clip = Instrument1;
            Sound14.GetComponent<AudioSource>().clip = Instrument1;
            Sound15.GetComponent<AudioSource>().clip = Instrument1;
            Sound16.GetComponent<AudioSource>().clip = Instrument1;
            Sound17.GetComponent<AudioSource>().clip = Instrument1;
            Sound18.GetComponent<AudioSource>().clip = Instrument1;
            Sound19.GetComponent<AudioSource>().clip = Instrument1;
            Sound20.GetComponent<AudioSource>().clip = Instrument1;
            Sound21.GetComponent<AudioSource>().clip = Instrument1;
            Sound22.GetComponent<AudioSource>().clip = Instrument1;
            Sound23.GetComponent<AudioSource>().clip = Instrument1;
            Sound24.GetComponent<AudioSource>().clip = Instrument1;
            Sound25.GetComponent<AudioSource>().clip = Instrument1;
            Sound26.GetComponent<AudioSource>().clip = Instrument1;
            Sound27.GetComponent<AudioSource>().clip = Instrument1;
            Sound28.GetComponent<AudioSource>().clip = Instrument1;
            Sound29.GetComponent<AudioSource>().clip = Instrument1;
            Sound30.GetComponent<AudioSource>().clip = Instrument1;
            Sound31.GetComponent<AudioSource>().clip = Instrument1;
            Sound32.GetComponent<AudioSource>().clip = Instrument1;
            Sound33.GetComponent<AudioSource>().clip = Instrument1;
            Sound34.GetComponent<AudioSource>().clip = Instrument1;
            Sound35.GetComponent<AudioSource>().clip = Instrument1;
            Sound36.GetComponent<AudioSource>().clip = Instrument1;
            Sound37.GetComponent<AudioSource>().clip = Instrument1;
            Sound38.GetComponent<AudioSource>().clip = Instrument1;
            Sound39.GetComponent<AudioSource>().clip = Instrument1;
            Sound40.GetComponent<AudioSource>().clip = Instrument1;
            Sound41.GetComponent<AudioSource>().clip = Instrument1;
            Sound42.GetComponent<AudioSource>().clip = Instrument1;
            Sound43.GetComponent<AudioSource>().clip = Instrument1;
            Sound44.GetComponent<AudioSource>().clip = Instrument1;
            Sound45.GetComponent<AudioSource>().clip = Instrument1;
            Sound46.GetComponent<AudioSource>().clip = Instrument1;
            Sound47.GetComponent<AudioSource>().clip = Instrument1;
            Sound48.GetComponent<AudioSource>().clip = Instrument1;
            Sound49.GetComponent<AudioSource>().clip = Instrument1;
            Sound50.GetComponent<AudioSource>().clip = Instrument1;
            Sound51.GetComponent<AudioSource>().clip = Instrument1;
            Sound52.GetComponent<AudioSource>().clip = Instrument1;
            Sound53.GetComponent<AudioSource>().clip = Instrument1;
            Sound54.GetComponent<AudioSource>().clip = Instrument1;
            Sound55.GetComponent<AudioSource>().clip = Instrument1;
            Sound56.GetComponent<AudioSource>().clip = Instrument1;
            Sound57.GetComponent<AudioSource>().clip = Instrument1;
            Sound58.GetComponent<AudioSource>().clip = Instrument1;
            Sound59.GetComponent<AudioSource>().clip = Instrument1;
            Sound60.GetComponent<AudioSource>().clip = Instrument1;
            Sound61.GetComponent<AudioSource>().clip = Instrument1;
            Sound62.GetComponent<AudioSource>().clip = Instrument1;
            Sound63.GetComponent<AudioSource>().clip = Instrument1;
            Sound64.GetComponent<AudioSource>().clip = Instrument1;
            Sound65.GetComponent<AudioSource>().clip = Instrument1;
            Sound66.GetComponent<AudioSource>().clip = Instrument1;
            Sound67.GetComponent<AudioSource>().clip = Instrument1;
            Sound68.GetComponent<AudioSource>().clip = Instrument1;
            Sound69.GetComponent<AudioSource>().clip = Instrument1;
            Sound70.GetComponent<AudioSource>().clip = Instrument1;
            Sound71.GetComponent<AudioSource>().clip = Instrument1;
            Sound72.GetComponent<AudioSource>().clip = Instrument1;
            Sound73.GetComponent<AudioSource>().clip = Instrument1;
            Sound74.GetComponent<AudioSource>().clip = Instrument1;
            Sound75.GetComponent<AudioSource>().clip = Instrument1;
            Sound76.GetComponent<AudioSource>().clip = Instrument1;
            Sound77.GetComponent<AudioSource>().clip = Instrument1;
            Sound78.GetComponent<AudioSource>().clip = Instrument1;
            Sound79.GetComponent<AudioSource>().clip = Instrument1;
            Sound80.GetComponent<AudioSource>().clip = Instrument1;
            Sound81.GetComponent<AudioSource>().clip = Instrument1;
            Sound82.GetComponent<AudioSource>().clip = Instrument1;
            Sound83.GetComponent<AudioSource>().clip = Instrument1;
            Sound84.GetComponent<AudioSource>().clip = Instrument1;
            Sound85.GetComponent<AudioSource>().clip = Instrument1;
            Sound86.GetComponent<AudioSource>().clip = Instrument1;
            Sound87.GetComponent<AudioSource>().clip = Instrument1;

            // The second group (Soundx, then Sound1x through Sound87x) mirrors the first one for
            // one, with another 88 assignments of the same clip. After any of the three selector
            // clicks, both groups therefore hold the same instrument.
            Soundx.GetComponent<AudioSource>().clip = Instrument1;
            Sound1x.GetComponent<AudioSource>().clip = Instrument1;
            Sound2x.GetComponent<AudioSource>().clip = Instrument1;
            Sound3x.GetComponent<AudioSource>().clip = Instrument1;
            Sound4x.GetComponent<AudioSource>().clip = Instrument1;
            Sound5x.GetComponent<AudioSource>().clip = Instrument1;
            Sound6x.GetComponent<AudioSource>().clip = Instrument1;
            Sound7x.GetComponent<AudioSource>().clip = Instrument1;
            Sound8x.GetComponent<AudioSource>().clip = Instrument1;
            Sound9x.GetComponent<AudioSource>().clip = Instrument1;
            Sound10x.GetComponent<AudioSource>().clip = Instrument1;
            Sound11x.GetComponent<AudioSource>().clip = Instrument1;
            Sound12x.GetComponent<AudioSource>().clip = Instrument1;
            Sound13x.GetComponent<AudioSource>().clip = Instrument1;
            Sound14x.GetComponent<AudioSource>().clip = Instrument1;
            Sound15x.GetComponent<AudioSource>().clip = Instrument1;
            Sound16x.GetComponent<AudioSource>().clip = Instrument1;
            Sound17x.GetComponent<AudioSource>().clip = Instrument1;
            Sound18x.GetComponent<AudioSource>().clip = Instrument1;
            Sound19x.GetComponent<AudioSource>().clip = Instrument1;
            Sound20x.GetComponent<AudioSource>().clip = Instrument1;
            Sound21x.GetComponent<AudioSource>().clip = Instrument1;
            Sound22x.GetComponent<AudioSource>().clip = Instrument1;
            Sound23x.GetComponent<AudioSource>().clip = Instrument1;
            Sound24x.GetComponent<AudioSource>().clip = Instrument1;
            Sound25x.GetComponent<AudioSource>().clip = Instrument1;
            Sound26x.GetComponent<AudioSource>().clip = Instrument1;
            Sound27x.GetComponent<AudioSource>().clip = Instrument1;
            Sound28x.GetComponent<AudioSource>().clip = Instrument1;
            Sound29x.GetComponent<AudioSource>().clip = Instrument1;
            Sound30x.GetComponent<AudioSource>().clip = Instrument1;
            Sound31x.GetComponent<AudioSource>().clip = Instrument1;
            Sound32x.GetComponent<AudioSource>().clip = Instrument1;
            Sound33x.GetComponent<AudioSource>().clip = Instrument1;
            Sound34x.GetComponent<AudioSource>().clip = Instrument1;
            Sound35x.GetComponent<AudioSource>().clip = Instrument1;
            Sound36x.GetComponent<AudioSource>().clip = Instrument1;
            Sound37x.GetComponent<AudioSource>().clip = Instrument1;
            Sound38x.GetComponent<AudioSource>().clip = Instrument1;
            Sound39x.GetComponent<AudioSource>().clip = Instrument1;
            Sound40x.GetComponent<AudioSource>().clip = Instrument1;
            Sound41x.GetComponent<AudioSource>().clip = Instrument1;
            Sound42x.GetComponent<AudioSource>().clip = Instrument1;
            Sound43x.GetComponent<AudioSource>().clip = Instrument1;
            Sound44x.GetComponent<AudioSource>().clip = Instrument1;
            Sound45x.GetComponent<AudioSource>().clip = Instrument1;
            Sound46x.GetComponent<AudioSource>().clip = Instrument1;
            Sound47x.GetComponent<AudioSource>().clip = Instrument1;
            Sound48x.GetComponent<AudioSource>().clip = Instrument1;
            Sound49x.GetComponent<AudioSource>().clip = Instrument1;
            Sound50x.GetComponent<AudioSource>().clip = Instrument1;
            Sound51x.GetComponent<AudioSource>().clip = Instrument1;
            Sound52x.GetComponent<AudioSource>().clip = Instrument1;
            Sound53x.GetComponent<AudioSource>().clip = Instrument1;
            Sound54x.GetComponent<AudioSource>().clip = Instrument1;
            Sound55x.GetComponent<AudioSource>().clip = Instrument1;
            Sound56x.GetComponent<AudioSource>().clip = Instrument1;
            Sound57x.GetComponent<AudioSource>().clip = Instrument1;
            Sound58x.GetComponent<AudioSource>().clip = Instrument1;
            Sound59x.GetComponent<AudioSource>().clip = Instrument1;
            Sound60x.GetComponent<AudioSource>().clip = Instrument1;
            Sound61x.GetComponent<AudioSource>().clip = Instrument1;
            Sound62x.GetComponent<AudioSource>().clip = Instrument1;
            Sound63x.GetComponent<AudioSource>().clip = Instrument1;
            Sound64x.GetComponent<AudioSource>().clip = Instrument1;
            Sound65x.GetComponent<AudioSource>().clip = Instrument1;
            Sound66x.GetComponent<AudioSource>().clip = Instrument1;
            Sound67x.GetComponent<AudioSource>().clip = Instrument1;
            Sound68x.GetComponent<AudioSource>().clip = Instrument1;
            Sound69x.GetComponent<AudioSource>().clip = Instrument1;
            Sound70x.GetComponent<AudioSource>().clip = Instrument1;
            Sound71x.GetComponent<AudioSource>().clip = Instrument1;
            Sound72x.GetComponent<AudioSource>().clip = Instrument1;
            Sound73x.GetComponent<AudioSource>().clip = Instrument1;
            Sound74x.GetComponent<AudioSource>().clip = Instrument1;
            Sound75x.GetComponent<AudioSource>().clip = Instrument1;
            Sound76x.GetComponent<AudioSource>().clip = Instrument1;
            Sound77x.GetComponent<AudioSource>().clip = Instrument1;
            Sound78x.GetComponent<AudioSource>().clip = Instrument1;
            Sound79x.GetComponent<AudioSource>().clip = Instrument1;
            Sound80x.GetComponent<AudioSource>().clip = Instrument1;
            Sound81x.GetComponent<AudioSource>().clip = Instrument1;
            Sound82x.GetComponent<AudioSource>().clip = Instrument1;
            Sound83x.GetComponent<AudioSource>().clip = Instrument1;
            Sound84x.GetComponent<AudioSource>().clip = Instrument1;
            Sound85x.GetComponent<AudioSource>().clip = Instrument1;
            Sound86x.GetComponent<AudioSource>().clip = Instrument1;
            Sound87x.GetComponent<AudioSource>().clip = Instrument1;


            // CurrentVol is set last, after all 176 clip assignments, and like OctaveOffset it is
            // not read within OnGUI. Vol1 pairs with Instrument1 and Inst1Offset here, just as
            // Vol2 and Vol3 pair with the other two selectors below.
            CurrentVol = Vol1;
        }

        // Second instrument selector. It runs the same steps in the same order as the first, using
        // Inst2Offset, Instrument2 and Vol2: set the flags so only inst2 is true, then the offset,
        // then the clip on all 176 sources, then the volume. The three selector rectangles are
        // separated by gaps, so a single click falls inside at most one of them.
        if (GUI.Button(Rect60, string.Empty, new GUIStyle()))
        {
            inst1 = false;
            inst2 = true;
            inst3 = false;

            // Inst2Offset replaces the previous offset rather than adding to it, so switching back
            // and forth between instruments never accumulates an offset.
            OctaveOffset = Inst2Offset;

            // The assignments run in index order from Sound up to Sound87, and each of these 88
            // sources receives the single Instrument2 clip. Nothing in these lines differs from
            // one key to the next except the object being written.
            Sound.GetComponent<AudioSource>().clip = Instrument2;
            Sound1.GetComponent<AudioSource>().clip = Instrument2;
            Sound2.GetComponent<AudioSource>().clip = Instrument2;
            Sound3.GetComponent<AudioSource>().clip = Instrument2;
            Sound4.GetComponent<AudioSource>().clip = Instrument2;
            Sound5.GetComponent<AudioSource>().clip = Instrument2;
            Sound6.GetComponent<AudioSource>().clip = Instrument2;
            Sound7.GetComponent<AudioSource>().clip = Instrument2;
            Sound8.GetComponent<AudioSource>().clip = Instrument2;
            Sound9.GetComponent<AudioSource>().clip = Instrument2;
            Sound10.GetComponent<AudioSource>().clip = Instrument2;
            Sound11.GetComponent<AudioSource>().clip = Instrument2;
            Sound12.GetComponent<AudioSource>().clip = Instrument2;
            Sound13.GetComponent<AudioSource>().clip = Instrument2;
            Sound14.GetComponent<AudioSource>().clip = Instrument2;
            Sound15.GetComponent<AudioSource>().clip = Instrument2;
            Sound16.GetComponent<AudioSource>().clip = Instrument2;
            Sound17.GetComponent<AudioSource>().clip = Instrument2;
            Sound18.GetComponent<AudioSource>().clip = Instrument2;
            Sound19.GetComponent<AudioSource>().clip = Instrument2;
            Sound20.GetComponent<AudioSource>().clip = Instrument2;
            Sound21.GetComponent<AudioSource>().clip = Instrument2;
            Sound22.GetComponent<AudioSource>().clip = Instrument2;
            Sound23.GetComponent<AudioSource>().clip = Instrument2;
            Sound24.GetComponent<AudioSource>().clip = Instrument2;
            Sound25.GetComponent<AudioSource>().clip = Instrument2;
            Sound26.GetComponent<AudioSource>().clip = Instrument2;
            Sound27.GetComponent<AudioSource>().clip = Instrument2;
            Sound28.GetComponent<AudioSource>().clip = Instrument2;
            Sound29.GetComponent<AudioSource>().clip = Instrument2;
            Sound30.GetComponent<AudioSource>().clip = Instrument2;
            Sound31.GetComponent<AudioSource>().clip = Instrument2;
            Sound32.GetComponent<AudioSource>().clip = Instrument2;
            Sound33.GetComponent<AudioSource>().clip = Instrument2;
            Sound34.GetComponent<AudioSource>().clip = Instrument2;
            Sound35.GetComponent<AudioSource>().clip = Instrument2;
            Sound36.GetComponent<AudioSource>().clip = Instrument2;
            Sound37.GetComponent<AudioSource>().clip = Instrument2;
            Sound38.GetComponent<AudioSource>().clip = Instrument2;
            Sound39.GetComponent<AudioSource>().clip = Instrument2;
            Sound40.GetComponent<AudioSource>().clip = Instrument2;
            Sound41.GetComponent<AudioSource>().clip = Instrument2;
            Sound42.GetComponent<AudioSource>().clip = Instrument2;
            Sound43.GetComponent<AudioSource>().clip = Instrument2;
            Sound44.GetComponent<AudioSource>().clip = Instrument2;
            Sound45.GetComponent<AudioSource>().clip = Instrument2;
            Sound46.GetComponent<AudioSource>().clip = Instrument2;
            Sound47.GetComponent<AudioSource>().clip = Instrument2;
            Sound48.GetComponent<AudioSource>().clip = Instrument2;
            Sound49.GetComponent<AudioSource>().clip = Instrument2;
            Sound50.GetComponent<AudioSource>().clip = Instrument2;
            Sound51.GetComponent<AudioSource>().clip = Instrument2;
            Sound52.GetComponent<AudioSource>().clip = Instrument2;
            Sound53.GetComponent<AudioSource>().clip = Instrument2;
            Sound54.GetComponent<AudioSource>().clip = Instrument2;
            Sound55.GetComponent<AudioSource>().clip = Instrument2;
            Sound56.GetComponent<AudioSource>().clip = Instrument2;
            Sound57.GetComponent<AudioSource>().clip = Instrument2;
            Sound58.GetComponent<AudioSource>().clip = Instrument2;
            Sound59.GetComponent<AudioSource>().clip = Instrument2;
            Sound60.GetComponent<AudioSource>().clip = Instrument2;
            Sound61.GetComponent<AudioSource>().clip = Instrument2;
            Sound62.GetComponent<AudioSource>().clip = Instrument2;
            Sound63.GetComponent<AudioSource>().clip = Instrument2;
            Sound64.GetComponent<AudioSource>().clip = Instrument2;
            Sound65.GetComponent<AudioSource>().clip = Instrument2;
            Sound66.GetComponent<AudioSource>().clip = Instrument2;
            Sound67.GetComponent<AudioSource>().clip = Instrument2;
            Sound68.GetComponent<AudioSource>().clip = Instrument2;
            Sound69.GetComponent<AudioSource>().clip = Instrument2;
            Sound70.GetComponent<AudioSource>().clip = Instrument2;
            Sound71.GetComponent<AudioSource>().clip = Instrument2;
            Sound72.GetComponent<AudioSource>().clip = Instrument2;
            Sound73.GetComponent<AudioSource>().clip = Instrument2;
            Sound74.GetComponent<AudioSource>().clip = Instrument2;
            Sound75.GetComponent<AudioSource>().clip = Instrument2;
            Sound76.GetComponent<AudioSource>().clip = Instrument2;
            Sound77.GetComponent<AudioSource>().clip = Instrument2;
            Sound78.GetComponent<AudioSource>().clip = Instrument2;
            Sound79.GetComponent<AudioSource>().clip = Instrument2;
            Sound80.GetComponent<AudioSource>().clip = Instrument2;
            Sound81.GetComponent<AudioSource>().clip = Instrument2;
            Sound82.GetComponent<AudioSource>().clip = Instrument2;
            Sound83.GetComponent<AudioSource>().clip = Instrument2;
            Sound84.GetComponent<AudioSource>().clip = Instrument2;
            Sound85.GetComponent<AudioSource>().clip = Instrument2;
            Sound86.GetComponent<AudioSource>().clip = Instrument2;
            Sound87.GetComponent<AudioSource>().clip = Instrument2;

            // The x group for the second instrument again starts with the unnumbered Soundx and
            // ends at Sound87x. Its numbering, 0 through 87, matches the playedSound flags read
            // further down.
            Soundx.GetComponent<AudioSource>().clip = Instrument2;
            Sound1x.GetComponent<AudioSource>().clip = Instrument2;
            Sound2x.GetComponent<AudioSource>().clip = Instrument2;
            Sound3x.GetComponent<AudioSource>().clip = Instrument2;
            Sound4x.GetComponent<AudioSource>().clip = Instrument2;
            Sound5x.GetComponent<AudioSource>().clip = Instrument2;
            Sound6x.GetComponent<AudioSource>().clip = Instrument2;
            Sound7x.GetComponent<AudioSource>().clip = Instrument2;
            Sound8x.GetComponent<AudioSource>().clip = Instrument2;
            Sound9x.GetComponent<AudioSource>().clip = Instrument2;
            Sound10x.GetComponent<AudioSource>().clip = Instrument2;
            Sound11x.GetComponent<AudioSource>().clip = Instrument2;
            Sound12x.GetComponent<AudioSource>().clip = Instrument2;
            Sound13x.GetComponent<AudioSource>().clip = Instrument2;
            Sound14x.GetComponent<AudioSource>().clip = Instrument2;
            Sound15x.GetComponent<AudioSource>().clip = Instrument2;
            Sound16x.GetComponent<AudioSource>().clip = Instrument2;
            Sound17x.GetComponent<AudioSource>().clip = Instrument2;
            Sound18x.GetComponent<AudioSource>().clip = Instrument2;
            Sound19x.GetComponent<AudioSource>().clip = Instrument2;
            Sound20x.GetComponent<AudioSource>().clip = Instrument2;
            Sound21x.GetComponent<AudioSource>().clip = Instrument2;
            Sound22x.GetComponent<AudioSource>().clip = Instrument2;
            Sound23x.GetComponent<AudioSource>().clip = Instrument2;
            Sound24x.GetComponent<AudioSource>().clip = Instrument2;
            Sound25x.GetComponent<AudioSource>().clip = Instrument2;
            Sound26x.GetComponent<AudioSource>().clip = Instrument2;
            Sound27x.GetComponent<AudioSource>().clip = Instrument2;
            Sound28x.GetComponent<AudioSource>().clip = Instrument2;
            Sound29x.GetComponent<AudioSource>().clip = Instrument2;
            Sound30x.GetComponent<AudioSource>().clip = Instrument2;
            Sound31x.GetComponent<AudioSource>().clip = Instrument2;
            Sound32x.GetComponent<AudioSource>().clip = Instrument2;
            Sound33x.GetComponent<AudioSource>().clip = Instrument2;
            Sound34x.GetComponent<AudioSource>().clip = Instrument2;
            Sound35x.GetComponent<AudioSource>().clip = Instrument2;
            Sound36x.GetComponent<AudioSource>().clip = Instrument2;
            Sound37x.GetComponent<AudioSource>().clip = Instrument2;
            Sound38x.GetComponent<AudioSource>().clip = Instrument2;
            Sound39x.GetComponent<AudioSource>().clip = Instrument2;
            Sound40x.GetComponent<AudioSource>().clip = Instrument2;
            Sound41x.GetComponent<AudioSource>().clip = Instrument2;
            Sound42x.GetComponent<AudioSource>().clip = Instrument2;
            Sound43x.GetComponent<AudioSource>().clip = Instrument2;
            Sound44x.GetComponent<AudioSource>().clip = Instrument2;
            Sound45x.GetComponent<AudioSource>().clip = Instrument2;
            Sound46x.GetComponent<AudioSource>().clip = Instrument2;
            Sound47x.GetComponent<AudioSource>().clip = Instrument2;
            Sound48x.GetComponent<AudioSource>().clip = Instrument2;
            Sound49x.GetComponent<AudioSource>().clip = Instrument2;
            Sound50x.GetComponent<AudioSource>().clip = Instrument2;
            Sound51x.GetComponent<AudioSource>().clip = Instrument2;
            Sound52x.GetComponent<AudioSource>().clip = Instrument2;
            Sound53x.GetComponent<AudioSource>().clip = Instrument2;
            Sound54x.GetComponent<AudioSource>().clip = Instrument2;
            Sound55x.GetComponent<AudioSource>().clip = Instrument2;
            Sound56x.GetComponent<AudioSource>().clip = Instrument2;
            Sound57x.GetComponent<AudioSource>().clip = Instrument2;
            Sound58x.GetComponent<AudioSource>().clip = Instrument2;
            Sound59x.GetComponent<AudioSource>().clip = Instrument2;
            Sound60x.GetComponent<AudioSource>().clip = Instrument2;
            Sound61x.GetComponent<AudioSource>().clip = Instrument2;
            Sound62x.GetComponent<AudioSource>().clip = Instrument2;
            Sound63x.GetComponent<AudioSource>().clip = Instrument2;
            Sound64x.GetComponent<AudioSource>().clip = Instrument2;
            Sound65x.GetComponent<AudioSource>().clip = Instrument2;
            Sound66x.GetComponent<AudioSource>().clip = Instrument2;
            Sound67x.GetComponent<AudioSource>().clip = Instrument2;
            Sound68x.GetComponent<AudioSource>().clip = Instrument2;
            Sound69x.GetComponent<AudioSource>().clip = Instrument2;
            Sound70x.GetComponent<AudioSource>().clip = Instrument2;
            Sound71x.GetComponent<AudioSource>().clip = Instrument2;
            Sound72x.GetComponent<AudioSource>().clip = Instrument2;
            Sound73x.GetComponent<AudioSource>().clip = Instrument2;
            Sound74x.GetComponent<AudioSource>().clip = Instrument2;
            Sound75x.GetComponent<AudioSource>().clip = Instrument2;
            Sound76x.GetComponent<AudioSource>().clip = Instrument2;
            Sound77x.GetComponent<AudioSource>().clip = Instrument2;
            Sound78x.GetComponent<AudioSource>().clip = Instrument2;
            Sound79x.GetComponent<AudioSource>().clip = Instrument2;
            Sound80x.GetComponent<AudioSource>().clip = Instrument2;
            Sound81x.GetComponent<AudioSource>().clip = Instrument2;
            Sound82x.GetComponent<AudioSource>().clip = Instrument2;
            Sound83x.GetComponent<AudioSource>().clip = Instrument2;
            Sound84x.GetComponent<AudioSource>().clip = Instrument2;
            Sound85x.GetComponent<AudioSource>().clip = Instrument2;
            Sound86x.GetComponent<AudioSource>().clip = Instrument2;
            Sound87x.GetComponent<AudioSource>().clip = Instrument2;

            // Vol2 becomes the current volume only after both groups have been switched, so the
            // step order matches the other two handlers.
            CurrentVol = Vol2;
        }

        // Third instrument selector, following the same sequence: only inst3 true, Inst3Offset,
        // Instrument3 on all 176 sources, then Vol3. A later handler's steps cannot undo an
        // earlier one in the same event, because at most one of the three buttons reports a click.
        if (GUI.Button(Rect61, string.Empty, new GUIStyle()))
        {
            inst1 = false;
            inst2 = false;
            inst3 = true;

            // As with the other selectors, the offset is a straight copy; the previous value is
            // discarded.
            OctaveOffset = Inst3Offset;

            // The plain group, Sound through Sound87, is switched to Instrument3 in index order,
            // 88 assignments of one clip.
            Sound.GetComponent<AudioSource>().clip = Instrument3;
            Sound1.GetComponent<AudioSource>().clip = Instrument3;
            Sound2.GetComponent<AudioSource>().clip = Instrument3;
            Sound3.GetComponent<AudioSource>().clip = Instrument3;
            Sound4.GetComponent<AudioSource>().clip = Instrument3;
            Sound5.GetComponent<AudioSource>().clip = Instrument3;
            Sound6.GetComponent<AudioSource>().clip = Instrument3;
            Sound7.GetComponent<AudioSource>().clip = Instrument3;
            Sound8.GetComponent<AudioSource>().clip = Instrument3;
            Sound9.GetComponent<AudioSource>().clip = Instrument3;
            Sound10.GetComponent<AudioSource>().clip = Instrument3;
            Sound11.GetComponent<AudioSource>().clip = Instrument3;
            Sound12.GetComponent<AudioSource>().clip = Instrument3;
            Sound13.GetComponent<AudioSource>().clip = Instrument3;
            Sound14.GetComponent<AudioSource>().clip = Instrument3;
            Sound15.GetComponent<AudioSource>().clip = Instrument3;
            Sound16.GetComponent<AudioSource>().clip = Instrument3;
            Sound17.GetComponent<AudioSource>().clip = Instrument3;
            Sound18.GetComponent<AudioSource>().clip = Instrument3;
            Sound19.GetComponent<AudioSource>().clip = Instrument3;
            Sound20.GetComponent<AudioSource>().clip = Instrument3;
            Sound21.GetComponent<AudioSource>().clip = Instrument3;
            Sound22.GetComponent<AudioSource>().clip = Instrument3;
            Sound23.GetComponent<AudioSource>().clip = Instrument3;
            Sound24.GetComponent<AudioSource>().clip = Instrument3;
            Sound25.GetComponent<AudioSource>().clip = Instrument3;
            Sound26.GetComponent<AudioSource>().clip = Instrument3;
            Sound27.GetComponent<AudioSource>().clip = Instrument3;
            Sound28.GetComponent<AudioSource>().clip = Instrument3;
            Sound29.GetComponent<AudioSource>().clip = Instrument3;
            Sound30.GetComponent<AudioSource>().clip = Instrument3;
            Sound31.GetComponent<AudioSource>().clip = Instrument3;
            Sound32.GetComponent<AudioSource>().clip = Instrument3;
            Sound33.GetComponent<AudioSource>().clip = Instrument3;
            Sound34.GetComponent<AudioSource>().clip = Instrument3;
            Sound35.GetComponent<AudioSource>().clip = Instrument3;
            Sound36.GetComponent<AudioSource>().clip = Instrument3;
            Sound37.GetComponent<AudioSource>().clip = Instrument3;
            Sound38.GetComponent<AudioSource>().clip = Instrument3;
            Sound39.GetComponent<AudioSource>().clip = Instrument3;
            Sound40.GetComponent<AudioSource>().clip = Instrument3;
            Sound41.GetComponent<AudioSource>().clip = Instrument3;
            Sound42.GetComponent<AudioSource>().clip = Instrument3;
            Sound43.GetComponent<AudioSource>().clip = Instrument3;
            Sound44.GetComponent<AudioSource>().clip = Instrument3;
            Sound45.GetComponent<AudioSource>().clip = Instrument3;
            Sound46.GetComponent<AudioSource>().clip = Instrument3;
            Sound47.GetComponent<AudioSource>().clip = Instrument3;
            Sound48.GetComponent<AudioSource>().clip = Instrument3;
            Sound49.GetComponent<AudioSource>().clip = Instrument3;
            Sound50.GetComponent<AudioSource>().clip = Instrument3;
            Sound51.GetComponent<AudioSource>().clip = Instrument3;
            Sound52.GetComponent<AudioSource>().clip = Instrument3;
            Sound53.GetComponent<AudioSource>().clip = Instrument3;
            Sound54.GetComponent<AudioSource>().clip = Instrument3;
            Sound55.GetComponent<AudioSource>().clip = Instrument3;
            Sound56.GetComponent<AudioSource>().clip = Instrument3;
            Sound57.GetComponent<AudioSource>().clip = Instrument3;
            Sound58.GetComponent<AudioSource>().clip = Instrument3;
            Sound59.GetComponent<AudioSource>().clip = Instrument3;
            Sound60.GetComponent<AudioSource>().clip = Instrument3;
            Sound61.GetComponent<AudioSource>().clip = Instrument3;
            Sound62.GetComponent<AudioSource>().clip = Instrument3;
            Sound63.GetComponent<AudioSource>().clip = Instrument3;
            Sound64.GetComponent<AudioSource>().clip = Instrument3;
            Sound65.GetComponent<AudioSource>().clip = Instrument3;
            Sound66.GetComponent<AudioSource>().clip = Instrument3;
            Sound67.GetComponent<AudioSource>().clip = Instrument3;
            Sound68.GetComponent<AudioSource>().clip = Instrument3;
            Sound69.GetComponent<AudioSource>().clip = Instrument3;
            Sound70.GetComponent<AudioSource>().clip = Instrument3;
            Sound71.GetComponent<AudioSource>().clip = Instrument3;
            Sound72.GetComponent<AudioSource>().clip = Instrument3;
            Sound73.GetComponent<AudioSource>().clip = Instrument3;
            Sound74.GetComponent<AudioSource>().clip = Instrument3;
            Sound75.GetComponent<AudioSource>().clip = Instrument3;
            Sound76.GetComponent<AudioSource>().clip = Instrument3;
            Sound77.GetComponent<AudioSource>().clip = Instrument3;
            Sound78.GetComponent<AudioSource>().clip = Instrument3;
            Sound79.GetComponent<AudioSource>().clip = Instrument3;
            Sound80.GetComponent<AudioSource>().clip = Instrument3;
            Sound81.GetComponent<AudioSource>().clip = Instrument3;
            Sound82.GetComponent<AudioSource>().clip = Instrument3;
            Sound83.GetComponent<AudioSource>().clip = Instrument3;
            Sound84.GetComponent<AudioSource>().clip = Instrument3;
            Sound85.GetComponent<AudioSource>().clip = Instrument3;
            Sound86.GetComponent<AudioSource>().clip = Instrument3;
            Sound87.GetComponent<AudioSource>().clip = Instrument3;

            // The x group, Soundx through Sound87x, takes the same Instrument3 clip, so both
            // groups stay in step after this selection.
            Soundx.GetComponent<AudioSource>().clip = Instrument3;
            Sound1x.GetComponent<AudioSource>().clip = Instrument3;
            Sound2x.GetComponent<AudioSource>().clip = Instrument3;
            Sound3x.GetComponent<AudioSource>().clip = Instrument3;
            Sound4x.GetComponent<AudioSource>().clip = Instrument3;
            Sound5x.GetComponent<AudioSource>().clip = Instrument3;
            Sound6x.GetComponent<AudioSource>().clip = Instrument3;
            Sound7x.GetComponent<AudioSource>().clip = Instrument3;
            Sound8x.GetComponent<AudioSource>().clip = Instrument3;
            Sound9x.GetComponent<AudioSource>().clip = Instrument3;
            Sound10x.GetComponent<AudioSource>().clip = Instrument3;
            Sound11x.GetComponent<AudioSource>().clip = Instrument3;
            Sound12x.GetComponent<AudioSource>().clip = Instrument3;
            Sound13x.GetComponent<AudioSource>().clip = Instrument3;
            Sound14x.GetComponent<AudioSource>().clip = Instrument3;
            Sound15x.GetComponent<AudioSource>().clip = Instrument3;
            Sound16x.GetComponent<AudioSource>().clip = Instrument3;
            Sound17x.GetComponent<AudioSource>().clip = Instrument3;
            Sound18x.GetComponent<AudioSource>().clip = Instrument3;
            Sound19x.GetComponent<AudioSource>().clip = Instrument3;
            Sound20x.GetComponent<AudioSource>().clip = Instrument3;
            Sound21x.GetComponent<AudioSource>().clip = Instrument3;
            Sound22x.GetComponent<AudioSource>().clip = Instrument3;
            Sound23x.GetComponent<AudioSource>().clip = Instrument3;
            Sound24x.GetComponent<AudioSource>().clip = Instrument3;
            Sound25x.GetComponent<AudioSource>().clip = Instrument3;
            Sound26x.GetComponent<AudioSource>().clip = Instrument3;
            Sound27x.GetComponent<AudioSource>().clip = Instrument3;
            Sound28x.GetComponent<AudioSource>().clip = Instrument3;
            Sound29x.GetComponent<AudioSource>().clip = Instrument3;
            Sound30x.GetComponent<AudioSource>().clip = Instrument3;
            Sound31x.GetComponent<AudioSource>().clip = Instrument3;
            Sound32x.GetComponent<AudioSource>().clip = Instrument3;
            Sound33x.GetComponent<AudioSource>().clip = Instrument3;
            Sound34x.GetComponent<AudioSource>().clip = Instrument3;
            Sound35x.GetComponent<AudioSource>().clip = Instrument3;
            Sound36x.GetComponent<AudioSource>().clip = Instrument3;
            Sound37x.GetComponent<AudioSource>().clip = Instrument3;
            Sound38x.GetComponent<AudioSource>().clip = Instrument3;
            Sound39x.GetComponent<AudioSource>().clip = Instrument3;
            Sound40x.GetComponent<AudioSource>().clip = Instrument3;
            Sound41x.GetComponent<AudioSource>().clip = Instrument3;
            Sound42x.GetComponent<AudioSource>().clip = Instrument3;
            Sound43x.GetComponent<AudioSource>().clip = Instrument3;
            Sound44x.GetComponent<AudioSource>().clip = Instrument3;
            Sound45x.GetComponent<AudioSource>().clip = Instrument3;
            Sound46x.GetComponent<AudioSource>().clip = Instrument3;
            Sound47x.GetComponent<AudioSource>().clip = Instrument3;
            Sound48x.GetComponent<AudioSource>().clip = Instrument3;
            Sound49x.GetComponent<AudioSource>().clip = Instrument3;
            Sound50x.GetComponent<AudioSource>().clip = Instrument3;
            Sound51x.GetComponent<AudioSource>().clip = Instrument3;
            Sound52x.GetComponent<AudioSource>().clip = Instrument3;
            Sound53x.GetComponent<AudioSource>().clip = Instrument3;
            Sound54x.GetComponent<AudioSource>().clip = Instrument3;
            Sound55x.GetComponent<AudioSource>().clip = Instrument3;
            Sound56x.GetComponent<AudioSource>().clip = Instrument3;
            Sound57x.GetComponent<AudioSource>().clip = Instrument3;
            Sound58x.GetComponent<AudioSource>().clip = Instrument3;
            Sound59x.GetComponent<AudioSource>().clip = Instrument3;
            Sound60x.GetComponent<AudioSource>().clip = Instrument3;
            Sound61x.GetComponent<AudioSource>().clip = Instrument3;
            Sound62x.GetComponent<AudioSource>().clip = Instrument3;
            Sound63x.GetComponent<AudioSource>().clip = Instrument3;
            Sound64x.GetComponent<AudioSource>().clip = Instrument3;
            Sound65x.GetComponent<AudioSource>().clip = Instrument3;
            Sound66x.GetComponent<AudioSource>().clip = Instrument3;
            Sound67x.GetComponent<AudioSource>().clip = Instrument3;
            Sound68x.GetComponent<AudioSource>().clip = Instrument3;
            Sound69x.GetComponent<AudioSource>().clip = Instrument3;
            Sound70x.GetComponent<AudioSource>().clip = Instrument3;
            Sound71x.GetComponent<AudioSource>().clip = Instrument3;
            Sound72x.GetComponent<AudioSource>().clip = Instrument3;
            Sound73x.GetComponent<AudioSource>().clip = Instrument3;
            Sound74x.GetComponent<AudioSource>().clip = Instrument3;
            Sound75x.GetComponent<AudioSource>().clip = Instrument3;
            Sound76x.GetComponent<AudioSource>().clip = Instrument3;
            Sound77x.GetComponent<AudioSource>().clip = Instrument3;
            Sound78x.GetComponent<AudioSource>().clip = Instrument3;
            Sound79x.GetComponent<AudioSource>().clip = Instrument3;
            Sound80x.GetComponent<AudioSource>().clip = Instrument3;
            Sound81x.GetComponent<AudioSource>().clip = Instrument3;
            Sound82x.GetComponent<AudioSource>().clip = Instrument3;
            Sound83x.GetComponent<AudioSource>().clip = Instrument3;
            Sound84x.GetComponent<AudioSource>().clip = Instrument3;
            Sound85x.GetComponent<AudioSource>().clip = Instrument3;
            Sound86x.GetComponent<AudioSource>().clip = Instrument3;
            Sound87x.GetComponent<AudioSource>().clip = Instrument3;

            // The volume for the third instrument is set after the clips, which completes the
            // selection; no other state is changed by this button.
            CurrentVol = Vol3;
        }

        // 버튼 포지션 셋업
        Rect0 = new Rect(W / keys * 0 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        // White key lower halves, one per white key, 52 in all from Rect0 to Rect51. Key n starts
        // at W / keys * n minus the scroll offset, is one key wide, and covers only the bottom
        // half, from yOffset + H / 2 to yOffset + H. No black key rectangle reaches that band. For
        // W = 1000, keys = 10, hSliderValue = 250 and H = 400, Rect3 spans x = 50..150 and y =
        // yOffset + 200 to yOffset + 400. These fields are written here but not read by OnGUI
        // itself.
        Rect1 = new Rect(W / keys * 1 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect2 = new Rect(W / keys * 2 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect3 = new Rect(W / keys * 3 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect4 = new Rect(W / keys * 4 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect5 = new Rect(W / keys * 5 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        // The row is uniform; only the multiplier changes from line to line. Moving or resizing
        // all white keys is therefore done through W, keys, H and yOffset. The index n in Rectn
        // also matches RectnImage and playedSoundn.
        Rect6 = new Rect(W / keys * 6 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect7 = new Rect(W / keys * 7 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect8 = new Rect(W / keys * 8 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect9 = new Rect(W / keys * 9 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect10 = new Rect(W / keys * 10 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect11 = new Rect(W / keys * 11 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect12 = new Rect(W / keys * 12 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect13 = new Rect(W / keys * 13 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect14 = new Rect(W / keys * 14 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect15 = new Rect(W / keys * 15 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect16 = new Rect(W / keys * 16 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect17 = new Rect(W / keys * 17 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect18 = new Rect(W / keys * 18 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect19 = new Rect(W / keys * 19 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect20 = new Rect(W / keys * 20 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect21 = new Rect(W / keys * 21 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect22 = new Rect(W / keys * 22 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect23 = new Rect(W / keys * 23 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect24 = new Rect(W / keys * 24 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect25 = new Rect(W / keys * 25 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect26 = new Rect(W / keys * 26 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect27 = new Rect(W / keys * 27 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect28 = new Rect(W / keys * 28 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect29 = new Rect(W / keys * 29 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect30 = new Rect(W / keys * 30 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect31 = new Rect(W / keys * 31 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect32 = new Rect(W / keys * 32 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect33 = new Rect(W / keys * 33 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect34 = new Rect(W / keys * 34 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect35 = new Rect(W / keys * 35 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect36 = new Rect(W / keys * 36 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect37 = new Rect(W / keys * 37 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect38 = new Rect(W / keys * 38 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect39 = new Rect(W / keys * 39 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect40 = new Rect(W / keys * 40 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect41 = new Rect(W / keys * 41 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect42 = new Rect(W / keys * 42 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect43 = new Rect(W / keys * 43 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect44 = new Rect(W / keys * 44 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect45 = new Rect(W / keys * 45 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect46 = new Rect(W / keys * 46 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect47 = new Rect(W / keys * 47 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect48 = new Rect(W / keys * 48 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect49 = new Rect(W / keys * 49 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        Rect50 = new Rect(W / keys * 50 - hSliderValue, yOffset + H / 2, W / keys, H / 2);
        // Rect51, the last white key, ends at W / keys * 52 minus the scroll offset. At the
        // largest scroll value, W * 52 / keys - W, that end is exactly W, the right edge of the
        // screen. At a scroll of 0, Rect0 starts exactly at x = 0.
        Rect51 = new Rect(W / keys * 51 - hSliderValue, yOffset + H / 2, W / keys, H / 2);

        //// Piano Key Positions
        Rect0Image = new Rect(W / keys * 0 - hSliderValue, yOffset, W / keys, H);
        // The full-height white key images use the same x and width as the lower halves, but start
        // at yOffset and are H tall. Each image therefore spans both the top area, which black
        // keys partly cover, and the bottom half. Keys whose x lies outside 0..W are still
        // computed and drawn, and whatever falls off the screen is simply not visible.
        Rect1Image = new Rect(W / keys * 1 - hSliderValue, yOffset, W / keys, H);
        Rect2Image = new Rect(W / keys * 2 - hSliderValue, yOffset, W / keys, H);
        Rect3Image = new Rect(W / keys * 3 - hSliderValue, yOffset, W / keys, H);
        Rect4Image = new Rect(W / keys * 4 - hSliderValue, yOffset, W / keys, H);
        Rect5Image = new Rect(W / keys * 5 - hSliderValue, yOffset, W / keys, H);
        Rect6Image = new Rect(W / keys * 6 - hSliderValue, yOffset, W / keys, H);
        Rect7Image = new Rect(W / keys * 7 - hSliderValue, yOffset, W / keys, H);
        Rect8Image = new Rect(W / keys * 8 - hSliderValue, yOffset, W / keys, H);
        Rect9Image = new Rect(W / keys * 9 - hSliderValue, yOffset, W / keys, H);
        Rect10Image = new Rect(W / keys * 10 - hSliderValue, yOffset, W / keys, H);
        Rect11Image = new Rect(W / keys * 11 - hSliderValue, yOffset, W / keys, H);
        Rect12Image = new Rect(W / keys * 12 - hSliderValue, yOffset, W / keys, H);
        Rect13Image = new Rect(W / keys * 13 - hSliderValue, yOffset, W / keys, H);
        Rect14Image = new Rect(W / keys * 14 - hSliderValue, yOffset, W / keys, H);
        Rect15Image = new Rect(W / keys * 15 - hSliderValue, yOffset, W / keys, H);
        Rect16Image = new Rect(W / keys * 16 - hSliderValue, yOffset, W / keys, H);
        Rect17Image = new Rect(W / keys * 17 - hSliderValue, yOffset, W / keys, H);
        Rect18Image = new Rect(W / keys * 18 - hSliderValue, yOffset, W / keys, H);
        Rect19Image = new Rect(W / keys * 19 - hSliderValue, yOffset, W / keys, H);
        Rect20Image = new Rect(W / keys * 20 - hSliderValue, yOffset, W / keys, H);
        Rect21Image = new Rect(W / keys * 21 - hSliderValue, yOffset, W / keys, H);
        Rect22Image = new Rect(W / keys * 22 - hSliderValue, yOffset, W / keys, H);
        Rect23Image = new Rect(W / keys * 23 - hSliderValue, yOffset, W / keys, H);
        Rect24Image = new Rect(W / keys * 24 - hSliderValue, yOffset, W / keys, H);
        Rect25Image = new Rect(W / keys * 25 - hSliderValue, yOffset, W / keys, H);
        Rect26Image = new Rect(W / keys * 26 - hSliderValue, yOffset, W / keys, H);
        Rect27Image = new Rect(W / keys * 27 - hSliderValue, yOffset, W / keys, H);
        Rect28Image = new Rect(W / keys * 28 - hSliderValue, yOffset, W / keys, H);
        Rect29Image = new Rect(W / keys * 29 - hSliderValue, yOffset, W / keys, H);
        Rect30Image = new Rect(W / keys * 30 - hSliderValue, yOffset, W / keys, H);
        Rect31Image = new Rect(W / keys * 31 - hSliderValue, yOffset, W / keys, H);
        Rect32Image = new Rect(W / keys * 32 - hSliderValue, yOffset, W / keys, H);
        Rect33Image = new Rect(W / keys * 33 - hSliderValue, yOffset, W / keys, H);
        Rect34Image = new Rect(W / keys * 34 - hSliderValue, yOffset, W / keys, H);
        Rect35Image = new Rect(W / keys * 35 - hSliderValue, yOffset, W / keys, H);
        Rect36Image = new Rect(W / keys * 36 - hSliderValue, yOffset, W / keys, H);
        Rect37Image = new Rect(W / keys * 37 - hSliderValue, yOffset, W / keys, H);
        Rect38Image = new Rect(W / keys * 38 - hSliderValue, yOffset, W / keys, H);
        Rect39Image = new Rect(W / keys * 39 - hSliderValue, yOffset, W / keys, H);
        Rect40Image = new Rect(W / keys * 40 - hSliderValue, yOffset, W / keys, H);
        Rect41Image = new Rect(W / keys * 41 - hSliderValue, yOffset, W / keys, H);
        Rect42Image = new Rect(W / keys * 42 - hSliderValue, yOffset, W / keys, H);
        Rect43Image = new Rect(W / keys * 43 - hSliderValue, yOffset, W / keys, H);
        Rect44Image = new Rect(W / keys * 44 - hSliderValue, yOffset, W / keys, H);
        Rect45Image = new Rect(W / keys * 45 - hSliderValue, yOffset, W / keys, H);
        Rect46Image = new Rect(W / keys * 46 - hSliderValue, yOffset, W / keys, H);
        Rect47Image = new Rect(W / keys * 47 - hSliderValue, yOffset, W / keys, H);
        Rect48Image = new Rect(W / keys * 48 - hSliderValue, yOffset, W / keys, H);
        Rect49Image = new Rect(W / keys * 49 - hSliderValue, yOffset, W / keys, H);
        Rect50Image = new Rect(W / keys * 50 - hSliderValue, yOffset, W / keys, H);
        // RectnImage and Rectn share x and width for every n from 0 to 51, so a change to one
        // formula has to be repeated in the other to keep image and lower half aligned.
        Rect51Image = new Rect(W / keys * 51 - hSliderValue, yOffset, W / keys, H);

        // Black Key Positions
        Rect0b = new Rect(W / keys / 2 - hSliderValue, yOffset, W / keys, H / 2);
        // Black key rectangle Rectjb is one white key wide and H / 2 tall. It begins half a white
        // key to the right of white key n's left edge, where n is the multiplier in its formula
        // and is 0 for Rect0b. It therefore straddles the boundary between white keys n and n + 1,
        // covering the right half of one and the left half of the next. With W = 1000, keys = 10
        // and no scroll, Rect1b (n = 2) spans x = 250..350, centred on the boundary at 300.
        Rect1b = new Rect((W / keys / 2) + (W / keys * 2) - hSliderValue, yOffset, W / keys, H / 2);
        // The n values run 0, then 2, 3, then 5, 6, 7, then 9, 10 and so on: one black key after
        // the first white key, then alternating pairs and triples. That is seven pairs and seven
        // triples plus the first one, 36 black keys from Rect0b to Rect35b, which together with 52
        // white keys makes 88 keys.
        Rect2b = new Rect((W / keys / 2) + (W / keys * 3) - hSliderValue, yOffset, W / keys, H / 2);
        Rect3b = new Rect((W / keys / 2) + (W / keys * 5) - hSliderValue, yOffset, W / keys, H / 2);
        // A missing n means there is no black key between those two white keys. The bare
        // boundaries are 1, 8, 15 and every seventh one up to 50, plus 4, 11, 18 and every seventh
        // one up to 46. Inserting or removing a black key would shift every later Rectjb and its
        // playedSound flag.
        Rect4b = new Rect((W / keys / 2) + (W / keys * 6) - hSliderValue, yOffset, W / keys, H / 2);
        Rect5b = new Rect((W / keys / 2) + (W / keys * 7) - hSliderValue, yOffset, W / keys, H / 2);
        Rect6b = new Rect((W / keys / 2) + (W / keys * 9) - hSliderValue, yOffset, W / keys, H / 2);
        Rect7b = new Rect((W / keys / 2) + (W / keys * 10) - hSliderValue, yOffset, W / keys, H / 2);
        Rect8b = new Rect((W / keys / 2) + (W / keys * 12) - hSliderValue, yOffset, W / keys, H / 2);
        Rect9b = new Rect((W / keys / 2) + (W / keys * 13) - hSliderValue, yOffset, W / keys, H / 2);
        Rect10b = new Rect((W / keys / 2) + (W / keys * 14) - hSliderValue, yOffset, W / keys, H / 2);
        Rect11b = new Rect((W / keys / 2) + (W / keys * 16) - hSliderValue, yOffset, W / keys, H / 2);
        Rect12b = new Rect((W / keys / 2) + (W / keys * 17) - hSliderValue, yOffset, W / keys, H / 2);
        Rect13b = new Rect((W / keys / 2) + (W / keys * 19) - hSliderValue, yOffset, W / keys, H / 2);
        Rect14b = new Rect((W / keys / 2) + (W / keys * 20) - hSliderValue, yOffset, W / keys, H / 2);
        Rect15b = new Rect((W / keys / 2) + (W / keys * 21) - hSliderValue, yOffset, W / keys, H / 2);
        Rect16b = new Rect((W / keys / 2) + (W / keys * 23) - hSliderValue, yOffset, W / keys, H / 2);
        Rect17b = new Rect((W / keys / 2) + (W / keys * 24) - hSliderValue, yOffset, W / keys, H / 2);
        Rect18b = new Rect((W / keys / 2) + (W / keys * 26) - hSliderValue, yOffset, W / keys, H / 2);
        Rect19b = new Rect((W / keys / 2) + (W / keys * 27) - hSliderValue, yOffset, W / keys, H / 2);
        Rect20b = new Rect((W / keys / 2) + (W / keys * 28) - hSliderValue, yOffset, W / keys, H / 2);
        Rect21b = new Rect((W / keys / 2) + (W / keys * 30) - hSliderValue, yOffset, W / keys, H / 2);
        Rect22b = new Rect((W / keys / 2) + (W / keys * 31) - hSliderValue, yOffset, W / keys, H / 2);
        Rect23b = new Rect((W / keys / 2) + (W / keys * 33) - hSliderValue, yOffset, W / keys, H / 2);
        Rect24b = new Rect((W / keys / 2) + (W / keys * 34) - hSliderValue, yOffset, W / keys, H / 2);
        Rect25b = new Rect((W / keys / 2) + (W / keys * 35) - hSliderValue, yOffset, W / keys, H / 2);
        Rect26b = new Rect((W / keys / 2) + (W / keys * 37) - hSliderValue, yOffset, W / keys, H / 2);
        Rect27b = new Rect((W / keys / 2) + (W / keys * 38) - hSliderValue, yOffset, W / keys, H / 2);
        Rect28b = new Rect((W / keys / 2) + (W / keys * 40) - hSliderValue, yOffset, W / keys, H / 2);
        Rect29b = new Rect((W / keys / 2) + (W / keys * 41) - hSliderValue, yOffset, W / keys, H / 2);
        Rect30b = new Rect((W / keys / 2) + (W / keys * 42) - hSliderValue, yOffset, W / keys, H / 2);
        Rect31b = new Rect((W / keys / 2) + (W / keys * 44) - hSliderValue, yOffset, W / keys, H / 2);
        Rect32b = new Rect((W / keys / 2) + (W / keys * 45) - hSliderValue, yOffset, W / keys, H / 2);
        Rect33b = new Rect((W / keys / 2) + (W / keys * 47) - hSliderValue, yOffset, W / keys, H / 2);
        Rect34b = new Rect((W / keys / 2) + (W / keys * 48) - hSliderValue, yOffset, W / keys, H / 2);
        // Rect35b, the last black key, sits on the boundary between white keys 49 and 50. White
        // keys 50 and 51 at the right end have no black key between them or after them.
        Rect35b = new Rect((W / keys / 2) + (W / keys * 49) - hSliderValue, yOffset, W / keys, H / 2);

        // trill offsets from piano keys
        RectTop0 = new Rect((W / keys) * 0 - hSliderValue, yOffset, W / keys / 2, H / 2);
        // The RectTop rectangles cover exactly the parts of the white keys' upper half that no
        // black rectangle reaches. A white key with a black key only on its right keeps its left
        // half, as with RectTop0, 2 and 5, where x is the key start and the width is W / keys / 2.
        // A key with a black key only on its left keeps its right half, as with RectTop1, 4 and 8,
        // where x is the key start plus half a key. Keys with black keys on both sides, such as 3,
        // 6 and 7, get no RectTop at all.
        RectTop1 = new Rect((W / keys) * 1 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        // RectTop2 is the left half of white key 2, because Rect1b covers its right half. With W =
        // 1000, keys = 10 and no scroll, it spans x = 200..250, directly beside Rect1b's 250..350.
        RectTop2 = new Rect((W / keys) * 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        // RectTop4 starts half a key into white key 4. In the same example it spans 450..500,
        // since Rect2b over the boundary between keys 3 and 4 covers 350..450.
        RectTop4 = new Rect((W / keys) * 4 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop5 = new Rect((W / keys) * 5 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop8 = new Rect((W / keys) * 8 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop9 = new Rect((W / keys) * 9 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop11 = new Rect((W / keys) * 11 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop12 = new Rect((W / keys) * 12 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop15 = new Rect((W / keys) * 15 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop16 = new Rect((W / keys) * 16 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop18 = new Rect((W / keys) * 18 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop19 = new Rect((W / keys) * 19 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop22 = new Rect((W / keys) * 22 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop23 = new Rect((W / keys) * 23 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop25 = new Rect((W / keys) * 25 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop26 = new Rect((W / keys) * 26 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop29 = new Rect((W / keys) * 29 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop30 = new Rect((W / keys) * 30 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop32 = new Rect((W / keys) * 32 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop33 = new Rect((W / keys) * 33 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop36 = new Rect((W / keys) * 36 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop37 = new Rect((W / keys) * 37 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop39 = new Rect((W / keys) * 39 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop40 = new Rect((W / keys) * 40 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop43 = new Rect((W / keys) * 43 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop44 = new Rect((W / keys) * 44 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop46 = new Rect((W / keys) * 46 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop47 = new Rect((W / keys) * 47 - hSliderValue, yOffset, W / keys / 2, H / 2);
        RectTop50 = new Rect((W / keys) * 50 + W / keys / 2 - hSliderValue, yOffset, W / keys / 2, H / 2);
        // RectTop51 is a full key wide instead of half, because white key 51 has no black key on
        // either side and its whole upper half is uncovered. Like the other RectTop fields, it is
        // written here and not read by OnGUI.
        RectTop51 = new Rect((W / keys) * 51 - hSliderValue, yOffset, W / keys, H / 2);

        /////////////////////////////////////////
        /// 흰건반 .
        #region Drawing White Keys

        if (!playedSound)
        {
            // White keys are drawn before black keys, so the black textures, which occupy the
            // upper half across key boundaries, paint over them. For white key 0 the flag
            // playedSound chooses WhiteKeyDown while it is true and WhiteKey otherwise; OnGUI
            // never changes the flag.
            GUI.DrawTexture(Rect0Image, WhiteKey);
        }

        else
        {
            // All 52 white keys share the same two textures, so changing the look of a pressed or
            // released white key means replacing WhiteKeyDown or WhiteKey; only the rectangle
            // varies from key to key.
            GUI.DrawTexture(Rect0Image, WhiteKeyDown);
        }

        // White key n reads flag playedSoundn for n = 1 to 51, one for one with RectnImage, so
        // across this region the flag number and the white-key index are the same.
        if (!playedSound1)
        {
            GUI.DrawTexture(Rect1Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect1Image, WhiteKeyDown);
        }

        if (!playedSound2)
        {
            GUI.DrawTexture(Rect2Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect2Image, WhiteKeyDown);
        }

        if (!playedSound3)
        {
            GUI.DrawTexture(Rect3Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect3Image, WhiteKeyDown);
        }

        if (!playedSound4)
        {
            GUI.DrawTexture(Rect4Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect4Image, WhiteKeyDown);
        }

        if (!playedSound5)
        {
            GUI.DrawTexture(Rect5Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect5Image, WhiteKeyDown);
        }

        if (!playedSound6)
        {
            GUI.DrawTexture(Rect6Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect6Image, WhiteKeyDown);
        }

        if (!playedSound7)
        {
            GUI.DrawTexture(Rect7Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect7Image, WhiteKeyDown);
        }

        if (!playedSound8)
        {
            GUI.DrawTexture(Rect8Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect8Image, WhiteKeyDown);
        }

        if (!playedSound9)
        {
            GUI.DrawTexture(Rect9Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect9Image, WhiteKeyDown);
        }

        // For example, if playedSound10 is true with W = 1000, keys = 10 and hSliderValue = 250,
        // the pressed image for white key 10 is drawn at x = 750..850.
        if (!playedSound10)
        {
            GUI.DrawTexture(Rect10Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect10Image, WhiteKeyDown);
        }

        if (!playedSound11)
        {
            GUI.DrawTexture(Rect11Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect11Image, WhiteKeyDown);
        }

        if (!playedSound12)
        {
            GUI.DrawTexture(Rect12Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect12Image, WhiteKeyDown);
        }

        if (!playedSound13)
        {
            GUI.DrawTexture(Rect13Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect13Image, WhiteKeyDown);
        }

        if (!playedSound14)
        {
            GUI.DrawTexture(Rect14Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect14Image, WhiteKeyDown);
        }

        if (!playedSound15)
        {
            GUI.DrawTexture(Rect15Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect15Image, WhiteKeyDown);
        }

        if (!playedSound16)
        {
            GUI.DrawTexture(Rect16Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect16Image, WhiteKeyDown);
        }

        if (!playedSound17)
        {
            GUI.DrawTexture(Rect17Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect17Image, WhiteKeyDown);
        }

        if (!playedSound18)
        {
            GUI.DrawTexture(Rect18Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect18Image, WhiteKeyDown);
        }

        if (!playedSound19)
        {
            GUI.DrawTexture(Rect19Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect19Image, WhiteKeyDown);
        }

        if (!playedSound20)
        {
            GUI.DrawTexture(Rect20Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect20Image, WhiteKeyDown);
        }

        if (!playedSound21)
        {
            GUI.DrawTexture(Rect21Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect21Image, WhiteKeyDown);
        }

        if (!playedSound22)
        {
            GUI.DrawTexture(Rect22Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect22Image, WhiteKeyDown);
        }

        if (!playedSound23)
        {
            GUI.DrawTexture(Rect23Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect23Image, WhiteKeyDown);
        }

        if (!playedSound24)
        {
            GUI.DrawTexture(Rect24Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect24Image, WhiteKeyDown);
        }

        if (!playedSound25)
        {
            GUI.DrawTexture(Rect25Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect25Image, WhiteKeyDown);
        }

        if (!playedSound26)
        {
            GUI.DrawTexture(Rect26Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect26Image, WhiteKeyDown);
        }

        if (!playedSound27)
        {
            GUI.DrawTexture(Rect27Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect27Image, WhiteKeyDown);
        }

        if (!playedSound28)
        {
            GUI.DrawTexture(Rect28Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect28Image, WhiteKeyDown);
        }

        if (!playedSound29)
        {
            GUI.DrawTexture(Rect29Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect29Image, WhiteKeyDown);
        }

        if (!playedSound30)
        {
            GUI.DrawTexture(Rect30Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect30Image, WhiteKeyDown);
        }

        if (!playedSound31)
        {
            GUI.DrawTexture(Rect31Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect31Image, WhiteKeyDown);
        }

        if (!playedSound32)
        {
            GUI.DrawTexture(Rect32Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect32Image, WhiteKeyDown);
        }

        if (!playedSound33)
        {
            GUI.DrawTexture(Rect33Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect33Image, WhiteKeyDown);
        }

        if (!playedSound34)
        {
            GUI.DrawTexture(Rect34Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect34Image, WhiteKeyDown);
        }

        // Each key is decided on its own flag. Any number of flags can be true at once, and every
        // one of those keys is drawn pressed in the same call, with no limit on how many.
        if (!playedSound35)
        {
            GUI.DrawTexture(Rect35Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect35Image, WhiteKeyDown);
        }

        if (!playedSound36)
        {
            GUI.DrawTexture(Rect36Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect36Image, WhiteKeyDown);
        }

        if (!playedSound37)
        {
            GUI.DrawTexture(Rect37Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect37Image, WhiteKeyDown);
        }

        if (!playedSound38)
        {
            GUI.DrawTexture(Rect38Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect38Image, WhiteKeyDown);
        }

        if (!playedSound39)
        {
            GUI.DrawTexture(Rect39Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect39Image, WhiteKeyDown);
        }

        if (!playedSound40)
        {
            GUI.DrawTexture(Rect40Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect40Image, WhiteKeyDown);
        }

        if (!playedSound41)
        {
            GUI.DrawTexture(Rect41Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect41Image, WhiteKeyDown);
        }

        if (!playedSound42)
        {
            GUI.DrawTexture(Rect42Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect42Image, WhiteKeyDown);
        }

        if (!playedSound43)
        {
            GUI.DrawTexture(Rect43Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect43Image, WhiteKeyDown);
        }

        if (!playedSound44)
        {
            GUI.DrawTexture(Rect44Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect44Image, WhiteKeyDown);
        }

        if (!playedSound45)
        {
            GUI.DrawTexture(Rect45Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect45Image, WhiteKeyDown);
        }

        if (!playedSound46)
        {
            GUI.DrawTexture(Rect46Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect46Image, WhiteKeyDown);
        }

        if (!playedSound47)
        {
            GUI.DrawTexture(Rect47Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect47Image, WhiteKeyDown);
        }

        if (!playedSound48)
        {
            GUI.DrawTexture(Rect48Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect48Image, WhiteKeyDown);
        }

        if (!playedSound49)
        {
            GUI.DrawTexture(Rect49Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect49Image, WhiteKeyDown);
        }

        if (!playedSound50)
        {
            GUI.DrawTexture(Rect50Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect50Image, WhiteKeyDown);
        }

        // playedSound51 is the last white-key flag. The next one, playedSound52, belongs to the
        // first black key, so the flag numbers run on from the white keys into the black keys
        // without a gap.
        if (!playedSound51)
        {
            GUI.DrawTexture(Rect51Image, WhiteKey);
        }

        else
        {
            GUI.DrawTexture(Rect51Image, WhiteKeyDown);
        }
        #endregion

        #region Drawing Black Keys
        ////////////////////////////////////////////
        /// 검정건반

        if (!playedSound52)
        {
            // Black key j is drawn from flag playedSound(52 + j): Rect0b reads playedSound52 and
            // Rect35b reads playedSound87. The offset of 52 equals the number of white keys. Flags
            // 0 to 51 are therefore white and 52 to 87 black, each colour numbered left to right,
            // rather than one sequence in keyboard order.
            GUI.DrawTexture(Rect0b, BlackKey);
        }

        else
        {
            // Black keys share one pair of textures, BlackKey and BlackKeyDown. Because they are
            // drawn after every white key, a black key's image stays on top of its two
            // neighbouring white keys, pressed or not.
            GUI.DrawTexture(Rect0b, BlackKeyDown);
        }

        if (!playedSound53)
        {
            GUI.DrawTexture(Rect1b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect1b, BlackKeyDown);
        }

        if (!playedSound54)
        {
            GUI.DrawTexture(Rect2b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect2b, BlackKeyDown);
        }

        if (!playedSound55)
        {
            GUI.DrawTexture(Rect3b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect3b, BlackKeyDown);
        }

        if (!playedSound56)
        {
            GUI.DrawTexture(Rect4b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect4b, BlackKeyDown);
        }

        if (!playedSound57)
        {
            GUI.DrawTexture(Rect5b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect5b, BlackKeyDown);
        }

        // playedSound58 maps to Rect6b. Entry 6 of the n sequence 0, 2, 3, 5, 6, 7, 9, counting
        // from zero, is 9, so this is the black key over the boundary between white keys 9 and 10.
        if (!playedSound58)
        {
            GUI.DrawTexture(Rect6b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect6b, BlackKeyDown);
        }

        if (!playedSound59)
        {
            GUI.DrawTexture(Rect7b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect7b, BlackKeyDown);
        }

        if (!playedSound60)
        {
            GUI.DrawTexture(Rect8b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect8b, BlackKeyDown);
        }

        if (!playedSound61)
        {
            GUI.DrawTexture(Rect9b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect9b, BlackKeyDown);
        }

        if (!playedSound62)
        {
            GUI.DrawTexture(Rect10b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect10b, BlackKeyDown);
        }

        if (!playedSound63)
        {
            GUI.DrawTexture(Rect11b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect11b, BlackKeyDown);
        }

        if (!playedSound64)
        {
            GUI.DrawTexture(Rect12b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect12b, BlackKeyDown);
        }

        if (!playedSound65)
        {
            GUI.DrawTexture(Rect13b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect13b, BlackKeyDown);
        }

        if (!playedSound66)
        {
            GUI.DrawTexture(Rect14b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect14b, BlackKeyDown);
        }

        if (!playedSound67)
        {
            GUI.DrawTexture(Rect15b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect15b, BlackKeyDown);
        }

        if (!playedSound68)
        {
            GUI.DrawTexture(Rect16b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect16b, BlackKeyDown);
        }

        if (!playedSound69)
        {
            GUI.DrawTexture(Rect17b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect17b, BlackKeyDown);
        }

        if (!playedSound70)
        {
            GUI.DrawTexture(Rect18b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect18b, BlackKeyDown);
        }

        if (!playedSound71)
        {
            GUI.DrawTexture(Rect19b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect19b, BlackKeyDown);
        }

        if (!playedSound72)
        {
            GUI.DrawTexture(Rect20b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect20b, BlackKeyDown);
        }

        if (!playedSound73)
        {
            GUI.DrawTexture(Rect21b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect21b, BlackKeyDown);
        }

        if (!playedSound74)
        {
            GUI.DrawTexture(Rect22b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect22b, BlackKeyDown);
        }

        if (!playedSound75)
        {
            GUI.DrawTexture(Rect23b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect23b, BlackKeyDown);
        }

        if (!playedSound76)
        {
            GUI.DrawTexture(Rect24b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect24b, BlackKeyDown);
        }

        if (!playedSound77)
        {
            GUI.DrawTexture(Rect25b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect25b, BlackKeyDown);
        }

        if (!playedSound78)
        {
            GUI.DrawTexture(Rect26b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect26b, BlackKeyDown);
        }

        if (!playedSound79)
        {
            GUI.DrawTexture(Rect27b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect27b, BlackKeyDown);
        }

        if (!playedSound80)
        {
            GUI.DrawTexture(Rect28b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect28b, BlackKeyDown);
        }

        if (!playedSound81)
        {
            GUI.DrawTexture(Rect29b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect29b, BlackKeyDown);
        }

        if (!playedSound82)
        {
            GUI.DrawTexture(Rect30b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect30b, BlackKeyDown);
        }

        if (!playedSound83)
        {
            GUI.DrawTexture(Rect31b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect31b, BlackKeyDown);
        }

        if (!playedSound84)
        {
            GUI.DrawTexture(Rect32b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect32b, BlackKeyDown);
        }

        if (!playedSound85)
        {
            GUI.DrawTexture(Rect33b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect33b, BlackKeyDown);
        }

        if (!playedSound86)
        {
            GUI.DrawTexture(Rect34b, BlackKey);
        }

        else
        {
            GUI.DrawTexture(Rect34b, BlackKeyDown);
        }

        // playedSound87, the last flag, drives Rect35b on the boundary between keys 49 and 50.
        // With W = 1000, keys = 10 and the scroll at its limit of 4200, that key lands at x = 50 +
        // 4900 - 4200 = 750, so it spans 750..850.
        if (!playedSound87)
        {
            GUI.DrawTexture(Rect35b, BlackKey);
        }

        else
        {
            // This is the last draw in OnGUI, so nothing this method draws afterwards can cover
            // the black keys. The header and its controls above were drawn earlier, in the band
            // from 0 to yOffset.
            GUI.DrawTexture(Rect35b, BlackKeyDown);
        }
        #endregion
    }
}
