/*
 * Makes a collider act as a button. Each instance is set to one UIButtonType and sends taps to
 * GameGUIFSM (steering, jump, bombs, pause), BikeFSM (speeding), scene loads, an ad call or quit
 * prompts. The banana button also checks touch releases itself, so a tap on a separate
 * BananaButtonHit collider also throws.
 */
using UnityEngine;

public class UIButtonTests : MonoBehaviour
{
    /// <summary>
    /// Chosen per instance in the Inspector; ButtonMachine switches on it.
    /// </summary>
    public enum UIButtonType
    {
        None,
        Right,
        Left,
        Jump,
        Restart,
        Pause,
        Resume,
        Touch,
        Banana,
        Bomb0,
        Bomb1,
        Bomb2,
        Bomb3,
        Bomb4,
        Home,
        Yes,
        No,
        Load
    }

    public UIButtonType button;
    public GameGUIFSM fsm;
    public BikeFSM bikefsm;
    public AdmofiUIManager adscript;

    /// <summary>
    /// Unity also raises OnMouseDown for touches on mobile, so this one handler serves both mouse
    /// and touch.
    /// </summary>
    private void OnMouseDown()
    {
        ButtonMachine();
    }
    /// <summary>
    /// The banana button alone raycasts on touch release, for taps on a BananaButtonHit collider
    /// other than its own (OnMouseDown handles taps on its own).
    /// </summary>
    void Update()
    {
        if (button == UIButtonType.Banana && Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                if (touch.phase == TouchPhase.Ended)
                {

                    // fsm.camera is the Camera on GameGUIFSM's own GameObject; without one, the
                    // touch check is skipped.
                    if (fsm.camera)
                    {
                        Ray ray = fsm.camera.ScreenPointToRay(touch.position);
                        RaycastHit hit;
                        // The ray reaches 20 units. Every touch that ends in this frame is tested,
                        // so two fingers lifted together can trigger two throws.
                        if (Physics.Raycast(ray, out hit, 20))
                        {
                            if (hit.collider.tag == "BananaButtonHit" && hit.collider != collider)
                            {
                                fsm.PeelBanana();
                            }
                        }
                    }
                }
            }
        }
    }

    private void ButtonMachine()
    {
        switch (button)
        {
            case UIButtonType.None:
                break;
            case UIButtonType.Right:
                fsm.PlayRightMove();
                break;
            case UIButtonType.Left:
                fsm.PlayLeftMove();
                break;
            case UIButtonType.Jump:
                fsm.PlayJumpShift();
                break;
            case UIButtonType.Restart:
                // The time scale is reset before reloading, because pausing leaves it at 0 and it
                // would carry into the reloaded scene.
                Time.timeScale = 1;
                Application.LoadLevel(Application.loadedLevel);
                break;
            case UIButtonType.Pause:
                fsm.GamePause();
                break;
            case UIButtonType.Resume:
                fsm.GameResume();
                break;
            case UIButtonType.Touch:
                // Speeding stays set until GameGUIFSM.Update sees no touches and clears it.
                if (bikefsm)
                {
                    bikefsm.Speeding = true;
                }
                break;
            case UIButtonType.Banana:
                Debug.Log("UIButton");
                fsm.PeelBanana();
                break;
            case UIButtonType.Bomb0:
                Debug.Log("Bomb0");
                fsm.PeelBomb(0);
                break;
            case UIButtonType.Bomb1:
                Debug.Log("Bomb1");
                fsm.PeelBomb(1);
                break;
            case UIButtonType.Bomb2:
                Debug.Log("Bomb2");
                fsm.PeelBomb(2);
                break;
            case UIButtonType.Bomb3:
                Debug.Log("Bomb3");
                fsm.PeelBomb(3);
                break;
            case UIButtonType.Bomb4:
                Debug.Log("Bomb4");
                fsm.PeelBomb(4);
                break;

            case UIButtonType.Home:
                // The Home button calls ShowFullScreen, while the back key in GameGUIFSM calls
                // RequestFullScreen; both then load scene 0.
                adscript.ShowFullScreen();
                Time.timeScale = 1;
                Application.LoadLevel(0);
                break;
               
            // Yes and No both go to the static play_Ref on play.
            case UIButtonType.Yes:
                play.play_Ref.QUit();
                break;
            case UIButtonType.No:
                play.play_Ref.Offquit();

                break;
            case UIButtonType.Load:
                // Loads scene index 1 without resetting the time scale.
                Application.LoadLevel(1);
                break;
        }
    }
}
