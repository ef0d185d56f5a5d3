/*
 * Shows a single waiting screen with the background, game logo, spinner and one tip chosen at
 * random and word-wrapped to the screen width. show clears both chat lists and picks a new tip
 * only when this screen is not already current, so showing it again leaves the tip unchanged.
 */
using Assets.src.rpg;
using UnityEngine;

namespace Assets.src.screen
{
    internal class WaitingScr : CScreen
    {
        public static WaitingScr gI()
        {
            if (WaitingScr.instance == null)
            {
                WaitingScr.instance = new WaitingScr();
            }
            return WaitingScr.instance;
        }

        public override void paint(mGraphics g)
        {
            BackgroundNew.paintBGGameScr2(g);
            // Resets translation to the origin so the logo, spinner and tips sit relative to the
            // canvas centre.
            g.translate(-g.getTranslateX(), -g.getTranslateY());
            g.drawImage(GameScr.logoGame, CCanvas.hw, CCanvas.hh - 30, 3, false);
            CCanvas.paintShukiren(CCanvas.hw, CCanvas.hh + 40, g);
            for (int i = 0; i < WaitingScr.cutTips.Length; i++)
            {
                // Wrapped tip lines are stacked 20 pixels apart below the spinner.
                mFont.drawStringBorder(g, WaitingScr.cutTips[i], CCanvas.hw, CCanvas.hh + 60 + i * 20, 2);
            }
        }

        public static void randomTips()
        {
            WaitingScr.curTips = CRes.random(0, 7);
            // Wraps the chosen tip to the screen width minus 30 pixels; paint draws the resulting
            // lines.
            WaitingScr.cutTips = mFont.tahoma_7b_dark.splitFontArray(WaitingScr.tips[WaitingScr.curTips], CScreen.w - 30);
        }

        public override void show()
        {
            if (CCanvas.curScr != this)
            {
                GameScr.chatList.removeAllElements();
                GameScrRPG.chatList.removeAllElements();
                WaitingScr.randomTips();
                base.show();
            }
        }
        public static WaitingScr instance;
        public static string[] cutTips;
        public static int curTips;
        public static string[] tips = new string[]
        {
            "Level 2 đến Đội trưởng để nạp tiền",
            "Sử dụng balo để mang được nhiều vật phẩm",
            "Cần quan sát tốc độ gió trước khi bắn",
            "Thời gian nạp đạn của súng là chìa khoá chiến thắng",
            "Khảm nạm trang bị để tăng tấn công",
            "Level 5 mới có thể đấu boss",
            "Đăng nhập mỗi ngày để nhận thưởng",
            "Không cung cấp thông tin tài khoản cho bất kỳ ai"
        };
    }
}
