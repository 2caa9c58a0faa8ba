/*
 * Turns presses on collider-based buttons into game actions. On press it shrinks the button; a
 * GlowUI-tagged button is hidden instead and the shared glow object shown shrunk in its place. On
 * release it restores the size, then acts on the button type: a GUI state-machine call, a bike
 * flag, a scene reload or an external page. Buttons flagged UI only act as a touch throttle on
 * press.
 */
using UnityEngine;

public class UIButtonTests : MonoBehaviour {
    //Button
    public enum UIButtonType {
        None, Right, Left, Jump, Restart, Pause, Resume, Touch, Banana,
        Play, Home, Next, MoreGames, QuitYes,QuitNo,PauseHome,PauseReplay,
        MoveRight,MoveLeft,OK,BuyGas,Skip,Car
    };
    public UIButtonType button;
    public GameGUIFSM fsm;
    public BikeFSM bikefsm;
    public bool UI;

    Vector3 buttonScale = Vector3.zero;
    void OnMouseDown()
    {
        if (UI)
        {
            //TouchControl
            if (!bikefsm.Speeding)
                bikefsm.Speeding = true;
            return;
        }
        // Every other press plays the shared button click at the button's position.
        AudioSource.PlayClipAtPoint(GameGUIFSM.Instance.buttonClip, transform.position);
        if (tag == "GlowUI")
        {
            renderer.enabled = false;
            GameGUIFSM.Instance.GlowUI.layer = gameObject.layer;
            GameGUIFSM.Instance.GlowUI.transform.position = transform.position;
            GameGUIFSM.Instance.GlowUI.transform.localScale = transform.localScale;
            GameGUIFSM.Instance.GlowUI.transform.rotation = transform.rotation;
            GameGUIFSM.Instance.GlowUI.SetActive(true);
            // The glow shrinks to 0.8 here and grows by 1.25 on release, which restores its scale,
            // since 0.8 × 1.25 = 1.
            buttonScale = GameGUIFSM.Instance.GlowUI.transform.localScale;
            GameGUIFSM.Instance.GlowUI.transform.localScale = buttonScale * 0.8f;
        }
        else
        {
            buttonScale = transform.localScale;
            transform.localScale = buttonScale * 0.8f;
        }
    }
    void OnMouseUp()
    {
        if (UI)
            return;
        if (tag == "GlowUI")
        {
            buttonScale = GameGUIFSM.Instance.GlowUI.transform.localScale;
            GameGUIFSM.Instance.GlowUI.transform.localScale = buttonScale * 1.25f;
            renderer.enabled = true;
            GameGUIFSM.Instance.GlowUI.SetActive(false);
        }
        else
        {
            buttonScale = transform.localScale;
            transform.localScale = buttonScale * 1.25f;
        }
        // The action fires on release, after the scale has been restored.
        ButtonMachine();
    }

    private void ButtonMachine()
    {
        // None, and any type without a case, does nothing.
        switch (button)
        {
            case UIButtonType.Play:
                fsm.ShowCarSelection();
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
                Debug.Log("Restart");
                // Time scale is static and persists across scene loads, so it is set back to 1
                // first; otherwise a paused game would reload frozen.
                Time.timeScale = 1.0f;
                Application.LoadLevel(Application.loadedLevel);
                System.GC.Collect();
                break;
            case UIButtonType.Home:
                GameGUIFSM.Instance.AddManager.HideBanner();
                Time.timeScale = 1.0f;
                // Static flags such as first survive the reload, unlike objects in the scene.
                GameGUIFSM.first = true;
                Application.LoadLevel(Application.loadedLevel);
                System.GC.Collect();
                break;
            case UIButtonType.PauseReplay:
                fsm.OnPauseGameEnd();
                Time.timeScale = 1.0f;
                Application.LoadLevel(Application.loadedLevel);
                System.GC.Collect();
                break;
            case UIButtonType.PauseHome:
                GameGUIFSM.Instance.AddManager.HideBanner();
                fsm.OnPauseGameEnd();
                Time.timeScale = 1.0f;
                GameGUIFSM.first = true;
                Application.LoadLevel(Application.loadedLevel);
                System.GC.Collect();
                break;
            case UIButtonType.Next:
                fsm.NextButtonHit();
                break;
            case UIButtonType.Pause:
                fsm.GamePause();
                break;
            case UIButtonType.Resume:
                fsm.GameResume();
                break;
            case UIButtonType.Touch:
                // Unlike the UI-flagged path, this sets Speeding only on release and does nothing
                // if the bike reference is missing.
                if (bikefsm)
                    bikefsm.Speeding = true;
                break;

            case UIButtonType.Banana:
                fsm.shoots();
                break;
            case UIButtonType.QuitYes:
                fsm.QuitYesHit();
                break;
            case UIButtonType.QuitNo:
                fsm.QuitNoHit();
                break;
            case UIButtonType.MoreGames:
                // Leaves the game scene as it is.
                Application.OpenURL("https://moregames.example/developer?id=Sample%20Studio&hl=en");
                break;
            case UIButtonType.MoveRight:
                fsm.MoveRight();
                break;
            case UIButtonType.MoveLeft:
                fsm.MoveLeft();
                break;
            case UIButtonType.OK:
                fsm.PlayButtonHit();
                break;
            case UIButtonType.BuyGas:
                fsm.BoughtGasContinue();
                break;
            case UIButtonType.Skip:
                fsm.SkipGasContinue();
                break;
            case UIButtonType.Car:
                // Marks car selection as done in a static flag that outlives the reload, then
                // restarts the scene at normal speed.
                GameGUIFSM.carselectionEnd = true;
                Time.timeScale = 1.0f;
                Application.LoadLevel(Application.loadedLevel);
                System.GC.Collect();
                break;
        }
    }
}
