// Stand-in for Unity's UI (UnityEngine.UI): what these elements show is printed by Engine.PrintScreen.
namespace UnityEngine.UI;

public class Text : Behaviour { public string text = ""; }
public class RawImage : Behaviour { public Texture texture; }

public class Button : Behaviour {
    public ButtonClickedEvent onClick = new();

    public class ButtonClickedEvent {
        Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}
