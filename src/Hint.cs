/// <summary>
/// Runs the in-game training tutorial as a step machine indexed by curObjective. update is polled
/// each frame to place the pointing hand and to detect when the player has done what the current
/// step asks. perform reacts to dialog commands by advancing, waiting or ending the tutorial, and
/// paint draws the hand at x, y. The wait flag splits a step into an action phase and a phase that
/// waits for a game event, such as nextTurn becoming true. Completion is stored under the record
/// key "trainarm3", so later runs start finished.
/// </summary>
public class Hint : IActionListener
{
  public int x;

  public int y;

  public int curObjective;

  public static Image hand;

  public bool finish;

  private bool wait;

  /// <summary>
  /// Per-step progress flags: condition[0] marks the first part of a step and condition[1] its
  /// completion. nextObjective clears both, and a set condition[1] also hides the hand.
  /// </summary>
  private bool[] condition = new bool[2];

  private int iFrame;

  /// <summary>
  /// This class only clears it, when a step starts waiting; steps 4 and 7 advance once it is true
  /// again.
  /// </summary>
  public static bool nextTurn;

  public static string[] str = new string[] {
    "Chào mừng bạn đến với trại huấn luyện Mobi Army 3",
    "Bạn hãy bấm phím mũi tên trái phải để di chuyển nhân vật.",
    "Thanh lực màu vàng bên dưới cho biết quãng đường bạn có thể đi.",
    "Kéo nòng nhắm để chỉnh hướng bắn. ",
    "Nhấn và giữ cò súng để canh lực bắn. Thanh lực phía trên hiển thị góc gió và lực của gió",
    "Hãy cố gắng bắn trúng đối thủ của bạn.",
    "Dùng vật phẩm bơm máu để chữa trị các vết thương và tiếp tục cuộc chiến.",
    "Nắm kéo màn hình để quan sát trận địa.",
    "Vũ khí của bạn sẽ có tốc độ nạp đạn, chỉ số này được hiển thị bên góc phải màn hình",
    "chỉ số này sẽ tăng lên sau khi bắn và giảm xuống sau khi chuyển lượt, lượt tiếp theo sẽ thuộc về người có chỉ số tốc độ nạp đạn thấp nhất"
  };

  public static string[] str2 = new string[] {
    "Chào mừng bạn đến với trại huấn luyện Mobi Army 3",
    "Bạn hãy bấm phím mũi tên trái phải để di chuyển nhân vật.",
    "Thanh lực màu vàng bên dưới cho biết quãng đường bạn có thể đi.",
    "Dùng các phím mũi tên lên xuống để nhắm.",
    "Nhấn và giữ phím giữa để canh lực và bắn.",
    "Hãy cố gắng bắn trúng đối thủ của bạn.",
    "Dùng vật phẩm bơm máu để chữa trị các vết thương và tiếp tục cuộc chiến.",
    "Hãy dùng camera để quan sát địa hình.",
    "Vũ khí của bạn sẽ có tốc độ nạp đạn, chỉ số này được hiển thị bên góc phải màn hình",
    "chỉ số này sẽ tăng lên sau khi bắn và giảm xuống sau khi chuyển lượt, lượt tiếp theo sẽ thuộc về người có chỉ số tốc độ nạp đạn thấp nhất"
  };

  /// <summary>
  /// Per-step flag: 0 means the step is only an instruction dialog, whose OK advances or starts
  /// waiting. Nonzero steps show the hand, need a player action, and get their dialog from perform.
  /// </summary>
  public static int[] type = new int[] {
    0,
    1,
    0,
    1,
    1,
    0,
    1,
    1,
    1,
    1,
    1
  };

  public Hint()
  {
    curObjective = 0;
    // A stored value of 1 skips the tutorial; -1, meaning nothing saved, or any other value leaves
    // finish false.
    if (!MyMidlet.trainingSuccess)
    {
      int trainedState = Rms.loadRMSInt("trainarm3");
      if (trainedState == -1)
      {
        finish = false;
      }
      if (trainedState == 1)
      {
        finish = true;
        return;
      }
    }
    else
    {
      finish = true;
    }
  }

  public static void loadImage()
  {
    hand = CCanvas.loadImage("/gui2/bantay.png");
  }

  public void update()
  {
    if (!finish && curObjective != -1)
    {
      iFrame++;
      if (iFrame > 5)
      {
        iFrame = 0;
      }
      if (wait)
      {
        // In the waiting phase only a game event moves on: nextTurn for steps 4 and 7, or the
        // current player losing health for step 5, e.g. hp 90 of maxhp 100.
        switch (curObjective)
        {
          case 4:
          case 7:
          {
            if (nextTurn)
            {
              wait = false;
              perform(1000, null);
            }
            break;
          }
          case 5:
          {
            if (PM.getCurPlayer().hp < PM.getCurPlayer().maxhp)
            {
              wait = false;
              perform(1000, null);
            }
            break;
          }
          case 6:
            return;
        }
      }
      else
      {
        switch (curObjective)
        {
          // Step 1 (moving): on touch screens the hand points at the bottom-left controls, first
          // at x 17 and, once condition[0] is set, at x 49.
          case 1:
          {
            if (CCanvas.isTouch)
            {
              x = 0;
              y = CCanvas.h - 34;
              if (!condition[0])
              {
                x += 17;
                y += 17;
              }
              else if (!condition[1])
              {
                x += 49;
                y += 17;
              }
            }
            // While the player is in state 1, seeing look 2 and then look 0 marks both directions
            // as used; the order matters because condition[1] needs condition[0].
            if (PM.getCurPlayer().state == 1)
            {
              if (PM.getCurPlayer().look == 2)
              {
                condition[0] = true;
              }
              if (condition[0] && PM.getCurPlayer().look == 0)
              {
                condition[1] = true;
              }
            }
            if (condition[0] && condition[1] && !CCanvas.isPointerDown)
            {
              perform(1000, null);
            }
            break;
          }
          // Step 3 (aiming): the hand follows the player's gun position relative to the camera.
          // Holding the angle by touch completes the step, as does holding keyHold 2 or 8 and then
          // releasing one of them.
          case 3:
          {
            if (CCanvas.isTouch)
            {
              x = PM.getCurPlayer().x - Camera.x + PM.getCurPlayer().dx2;
              y = PM.getCurPlayer().y - Camera.y - PM.getCurPlayer().dy2 - 11;
            }
            if (PM.getCurPlayer().isHoldAngle)
            {
              condition[1] = true;
            }
            if (CCanvas.keyHold[2] || CCanvas.keyHold[8])
            {
              condition[0] = true;
            }
            if (condition[0] && (!CCanvas.keyHold[2] || !CCanvas.keyHold[8]))
            {
              condition[1] = true;
            }
            if (condition[1] && !CCanvas.isPointerDown)
            {
              perform(1000, null);
            }
            break;
          }
          // Step 4 (firing): a hold and then a release of fire, by touch or keyHold[5], switch the
          // step to waiting with nextTurn cleared, so it advances only once nextTurn is set again.
          case 4:
          {
            if (CCanvas.isTouch)
            {
              x = CCanvas.w - 20;
              y = CCanvas.h - 17;
            }
            if (PM.getCurPlayer().isHoldFire || CCanvas.keyHold[5])
            {
              condition[0] = true;
            }
            if (condition[0] && (!PM.getCurPlayer().isHoldFire || !CCanvas.keyHold[5]))
            {
              condition[1] = true;
            }
            if (condition[0] && condition[1])
            {
              wait = true;
              nextTurn = false;
            }
            break;
          }
          // Step 5 uses str in both input modes, and its command 1004 starts waiting for the
          // player to be hurt instead of advancing directly.
          case 5:
          {
            if (CCanvas.currentDialog == null)
            {
              CCanvas.startOKDlg(str[curObjective], new Command(string.Empty, this, 1004, null));
            }
            break;
          }
          // Step 6: the panel must be opened and then closed again. The hand points near the
          // top-left corner on touch screens and near the bottom-left otherwise.
          case 6:
          {
            if (CCanvas.isTouch)
            {
              x = 13;
              y = 9;
            }
            else
            {
              x = 13;
              y = CCanvas.h - 9;
            }
            if (CCanvas.panel.isShow)
            {
              condition[0] = true;
            }
            if (condition[0] && !CCanvas.panel.isShow)
            {
              perform(1000, null);
            }
            break;
          }
          case 7:
          {
            if (CCanvas.isTouch)
            {
              x = 0;
              y = 0;
            }
            else if (CCanvas.menu.showMenu)
            {
              x = 0;
              y = 0;
            }
            else
            {
              x = CCanvas.w - 12;
              y = CCanvas.h - 12;
            }
            // Camera mode 0 or 9 completes the step. Zeroing x and y hides the hand, and
            // isUsedItem is reset before waiting for the next turn.
            if (Camera.mode == 0 || Camera.mode == 9)
            {
              x = 0;
              y = 0;
              wait = true;
              nextTurn = false;
              PM.getCurPlayer().isUsedItem = false;
            }
            break;
          }
          case 8:
          {
            if (CCanvas.isTouch)
            {
              x = CCanvas.w - 10;
              y = 60;
            }
            else
            {
              x = CCanvas.w - 10;
              y = 25;
            }
            // Step 8 only points at the right edge and advances as soon as no dialog is open.
            if (CCanvas.currentDialog == null)
            {
              perform(1000, null);
            }
            break;
          }
          case 9:
          {
            if (CCanvas.isTouch)
            {
              x = CCanvas.w - 10;
              y = 60;
            }
            else
            {
              x = CCanvas.w - 10;
              y = 25;
            }
            if (CCanvas.currentDialog == null)
            {
              // The final dialog's command 1003 ends training.
              CCanvas.startOKDlg("Hãy tiêu diệt kẻ thù để vượt qua nhiệm vụ đầu tiên nhé...", new Command(L.yes(), this, 1003, null));
            }
            break;
          }
          // Steps without their own case, such as 0 and 2, are plain instruction dialogs whose OK
          // sends 1000 to advance.
          default:
          {
            if (CCanvas.currentDialog == null)
            {
              CCanvas.startOKDlg((!CCanvas.isTouch) ? str2[curObjective] : str[curObjective], new Command(string.Empty, this, 1000, null));
            }
            break;
          }
        }
      }
    }
  }

  public void nextObjective()
  {
    // Flags are cleared before the index moves, so every step starts with no progress carried
    // over.
    condition[1] = (condition[0] = false);
    curObjective++;
  }

  public void paint(mGraphics g)
  {
    // The hand is drawn only for unfinished action steps and only on the player's own turn, except
    // for steps 8 and 9. It is also skipped when x and y are both 0, which serves as the hidden
    // position.
    if (!finish && curObjective != -1 && type[curObjective] != 0 && !condition[1] && (GameScr.pm.isYourTurn() || curObjective == 8 || curObjective == 9) && (x != 0 || y != 0))
    {
      int screenX = x + g.getTranslateX();
      int screenY = y + g.getTranslateY();
      // Out of every 6 ticks, 4 draw the focus ring with the hand at -12, and 2 draw the hand
      // alone, 2 pixels further left and up, so it appears to tap.
      if (CCanvas.gameTick % 6 < 4)
      {
        g.drawImage(GameScr.focus, screenX, screenY, 3, false);
        g.drawImage(hand, screenX - 12, screenY, 0, false);
      }
      else
      {
        g.drawImage(hand, screenX - 14, screenY - 2, 0, false);
      }
    }
  }

  public void perform(int idAction, object p)
  {
    // 1000 advances. When the new step is an action step, its instruction dialog is shown here
    // with 1001, which only closes it. Example: OK on step 0 moves to step 1, whose type is 1, so
    // str[1] or str2[1] appears here.
    if (idAction == 1000)
    {
      CCanvas.currentDialog = null;
      nextObjective();
      if (type[curObjective] != 0)
      {
        CCanvas.startOKDlg((!CCanvas.isTouch) ? str2[curObjective] : str[curObjective], new Command(string.Empty, this, 1001, null));
      }
    }
    if (idAction == 1001)
    {
      CCanvas.currentDialog = null;
    }
    if (idAction == 1002)
    {
      GameScr.trainingMode = false;
    }
    // 1003 ends the tutorial: curObjective -1 stops update and paint, and the saved 1 makes the
    // constructor set finish on the next run.
    if (idAction == 1003)
    {
      CCanvas.currentDialog = null;
      curObjective = -1;
      GameScr.trainingMode = false;
      Rms.saveRMSInt("trainarm3", 1);
    }
    // 1004 enters step 5's waiting phase.
    if (idAction == 1004)
    {
      CCanvas.currentDialog = null;
      wait = true;
    }
  }
}
