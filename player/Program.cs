// The start, doing the engine's part: builds the two scenes, runs frames and takes typed commands.
extern alias part2;
using UnityEngine;
using UnityEngine.UI;

// LoadLevel calls this after destroying all objects not kept; index 0 builds the menu, and any
// other index builds a round.
Engine.buildScene = index => { if (index == 0) Menu(); else Round(); };
Application.LoadLevel(0);
// Starting on an empty line makes the first pass just run a frame and print the opening screen;
// the loop ends when ReadLine gives null at the end of input.
for (string line = ""; line != null; line = Console.ReadLine()) {
    var words = line.Split(' ', 2);
    switch (words[0]) {
        case "click":
            GameObject.Find(words[1])?.GetComponent<Button>()?.onClick.Invoke();
            break;
        case "wait":
            // Seconds become frames at the current target rate: for example, wait 0.3 at 60 runs
            // 18 frames, plus the one frame that follows every command.
            for (var frames = Math.Round(double.Parse(words[1]) * Application.targetFrameRate); frames > 0; frames--) Engine.Frame();
            break;
        case "height":
            GameObject.Find("player")?.transform.position = new Vector3(0, float.Parse(words[1]), 0);
            break;
    }
    // Every input line, known or not, ends with one frame and one printed screen, so the screens
    // line up with the commands.
    Engine.Frame();
    Engine.PrintScreen();
}

static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

static GameObject Button(string name, params Action[] clicks) {
    var button = Add<Button>(name);
    foreach (var click in clicks) button.onClick.AddListener(click);
    return button.gameObject;
}

static part2::crosspromoicon Promo(string name) {
    var image = Add<RawImage>(name);
    return image.gameObject.AddComponent<part2::crosspromoicon>();
}

static void Menu() {
    var menu = Add<menu1>("menu");
    menu.punktex = Add<Text>("highscore");
    menu.bu = Button("play", menu.play);
    Button("quit", menu.end);
    var icon = Promo("crosspromo");
    // These are set after Awake, which AddComponent runs, but before Start, which waits for the
    // next frame.
    icon.starticonload = icon.bgtransparent = true;
    Button("moregames", icon.moregames);
    Button("subscribe", icon.subscribe);
    Button("like", icon.OpenLikePage);
}

static void Round() {
    var round = Add<punkte>("player");
    round.punktex = Add<Text>("score");
    round.zeit = Add<Text>("time");
    round.punktegameover = Add<Text>("gameoverscore");
    var gameover = round.gameoverscreen = Add<Canvas>("gameover");
    round.pausescr = Add<Canvas>("pausescreen");
    gameover.enabled = round.pausescr.enabled = false;
    Button("pause", round.pause);
    Button("resume", round.pauseexit);
    Button("continue", round.continueg, () => gameover.enabled = false);
    Button("home", round.home);
    Button("quit", round.end);
    Promo("promo");
    Add<part2::FpsDisplay>("fps");
}
