// Stand-in for Unity's UI (UnityEngine.UI): text, images, buttons and scrollbars.
// Not Unity itself: a plain replacement with only the members that the game's scripts and the host use.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
        public TextAnchor alignment = TextAnchor.MiddleCenter;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Scrollbar : Component
    {
        float value = 1;

        public float size
        {
            get => value;
            set => this.value = Math.Clamp(value, 0, 1);
        }
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;

        // What a tap on the button does: nothing when it is not interactable, not active, or off the screen.
        public bool Click()
        {
            Camera camera = Camera.main;
            Vector3 at = camera.WorldToScreenPoint(transform.position);
            bool onScreen = at.x >= 0 && at.x <= Screen.width && at.y >= 0 && at.y <= Screen.height;
            if (!interactable || !gameObject.activeInHierarchy || !onScreen)
            {
                return false;
            }
            onClick?.Invoke();
            return true;
        }
    }
}
