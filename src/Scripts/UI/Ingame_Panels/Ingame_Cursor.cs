/*
 * Drives an on-screen cursor sprite whose visibility is its alpha, and turns its current position
 * into a simulated UI click through the main camera's UICamera.
 */
using UnityEngine;

    public class Ingame_Cursor : MonoBehaviourInstance<Ingame_Cursor>
    {
        UISprite cursor;
        UICamera uiCamera;

        protected override void _Awake()
        {
            cursor = AcGameObject.FindComponent<UISprite>(transform, "CursorSprite");
            uiCamera = Camera.main.GetComponent<UICamera>();
        }

        public void Show()
        {
            cursor.alpha = 1f;
        }

        public void Move(Vector2 pos)
        {
            Show();
            cursor.transform.position = pos;
        }

        public void Hide()
        {
            cursor.alpha = 0f;
        }

        public bool isVisible
        {
            get
            {
                return cursor.alpha != 0;
            }
        }

        public void Click()
        {
            // Converts the cursor's world position to screen space, then fakes a press followed by
            // a release at that point.
            Vector2 p = Camera.main.WorldToScreenPoint(cursor.transform.position);
            AcLogger.Debug("[CursorUI]FakeInput : {0}", p);
            uiCamera.FakeInput(p, true, false, true, false);
            uiCamera.FakeInput(p, false, true, false, false);
        }
    }
