/*
 * Turns a button's name into an index into a fixed list of app package ids and gives the chosen id
 * to the download panel.
 */
using UnityEngine;

public class UIMoreApp : MonoBehaviour {
    public UIMoreDownLoad DownLoad;

    /// <summary>
    /// Ids are looked up by position, so each button's name must be the decimal index of its entry,
    /// from 0 to the array length minus 1.
    /// </summary>
    private string[] moreApp = new string[]{
        "com.talkingpuppy.bubbles"
        ,"com.talkingpuppy.runner"
        ,"com.pet.mania.puzzle"
        ,"com.example.times.monkey1.all"
        ,"com.example.times.tiger1.all"
        ,"com.example.times.chick1.all"
        ,"com.example.times.dragon1.all"
        ,"com.example.times.pony1.all"
        ,"com.example.times.calf1.all"
        ,"com.example.times.sheep1.all"
        ,"com.example.times.snake1.all"
        ,"com.example.times.mouse1.all"
        ,"com.example.times.rabbit1.all"
        ,"com.example.times.piggy1.all"
        ,"com.example.times.dog1.all"
        ,"com.talkingpet.pop"
        ,"com.pet.go"
        ,"com.example.talking.puppy"
        ,"com.talking.pony.dash"
        ,"com.talking.monkey.run"
        ,"com.talking.petpinball"
        ,"com.talking.chick.run"
        ,"com.talkingkitten.bubbles"
        ,"com.example.talking.dinosaur"
        ,"com.example.talking.dog"
        ,"com.example.candy.cats"
        ,"com.example.talking.parrot"
        ,"com.example.talking.bird"
        ,"com.example.times.cat3.all"
        ,"com.example.times.tweenshusky.all"
        ,"com.example.times.puppychick.all"
        ,"com.example.times.basset2.all"
        ,"com.talkingpet.home"
        ,"com.talking.dog.run"
        ,"com.talkingdog.bubble"
        ,"com.example.ar.cat"
        ,"com.example.dinosaur.mania"
        ,"com.example.dog.mania"
        ,"com.dinosaur.bubble"
        ,"com.example.talking.unicorn"
    };

    /// <summary>
    /// For example, a button named "2" opens the third entry. A name that is not a number makes
    /// int.Parse throw FormatException, and an index past the end throws IndexOutOfRangeException.
    /// </summary>
    public void ClickMoreApp(string ButtonName)
    {
        int _appcode = int.Parse(ButtonName);
        DownLoad.OpenDownLoadPanel(moreApp[_appcode]);
    }
}
