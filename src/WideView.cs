using System;
using UnityEngine;

// Chế độ góc rộng: tạm đổi kích thước logic của CCanvas, CScreen, ScaleGUI
// và thu nhỏ GUI.matrix theo hệ số scale, rồi khôi phục lại khi exit.
public static class WideView
{
	// hệ số thu nhỏ hiện tại
	public static float scale = 1f;
	public const float WIDE_SCALE = 0.6f;

	public static void refresh()
	{
		scale = ModMenu.gocRong ? WIDE_SCALE : 1f;
	}

	// hệ số thu nhỏ: 1 khi không ở màn chơi
	public static float zs()
	{
		// While active, this returns scale even if the screen changes after enter.
		if (active) return scale;
		if (CCanvas.curScr != CCanvas.gameScr) return 1f;
		return scale;
	}

	private static bool active;
	private static Matrix4x4 savedMatrix;
	private static int sCw, sCh, sChw, sChh, sSw, sSh;
	private static float sWidth, sHeight;

	public static void enter(mGraphics g)
	{
		// Leaving first means the saved sizes are always the real ones, never values already
		// scaled.
		if (active) exit(g);
		ModMenu.ensureLoaded();
		refresh();
		// At scale 1 nothing is saved and active stays false, so exit has nothing to undo.
		if (scale > 0.999f) return; // tắt: vẽ như bình thường
		active = true;
		savedMatrix = GUI.matrix;
		sCw = CCanvas.w;
		sCh = CCanvas.h;
		sChw = CCanvas.hw;
		sChh = CCanvas.hh;
		sSw = CScreen.w;
		sSh = CScreen.h;
		sWidth = ScaleGUI.WIDTH;
		sHeight = ScaleGUI.HEIGHT;
		// kích thước logic GUI = khung thật / hệ số
		ScaleGUI.WIDTH = sWidth / scale;
		ScaleGUI.HEIGHT = sHeight / scale;
		// thu nhỏ ma trận GUI theo hệ số
		GUI.matrix = savedMatrix * Matrix4x4.Scale(new Vector3(scale, scale, 1f));
		// Ceiling keeps the logical area covering the whole screen; a width of 480 at scale 0.6
		// becomes 800.
		CCanvas.w = (int)System.Math.Ceiling(sCw / scale);
		CCanvas.h = (int)System.Math.Ceiling(sCh / scale);
		CCanvas.hw = CCanvas.w / 2;
		CCanvas.hh = CCanvas.h / 2;
		CScreen.w = (int)System.Math.Ceiling(sSw / scale);
		CScreen.h = (int)System.Math.Ceiling(sSh / scale);
		g.setClipScreen(0, 0, CScreen.w, CScreen.h);
	}

	public static void exit(mGraphics g)
	{
		if (!active) return;
		active = false;
		GUI.matrix = savedMatrix;
		CCanvas.w = sCw;
		CCanvas.h = sCh;
		CCanvas.hw = sChw;
		CCanvas.hh = sChh;
		CScreen.w = sSw;
		CScreen.h = sSh;
		ScaleGUI.WIDTH = sWidth;
		ScaleGUI.HEIGHT = sHeight;
		g.setClipScreen(0, 0, CScreen.w, CScreen.h);
	}

	// kích thước/trung tâm khung logic UI: trong enter/exit = giá trị thật, ngoài = quy đổi
	public static int vw()
	{
		// Outside enter/exit, the real size is converted by zs(); inside, CScreen already holds
		// the scaled size.
		return active ? CScreen.w : (int)System.Math.Ceiling(CScreen.w / zs());
	}

	public static int vh()
	{
		return active ? CScreen.h : (int)System.Math.Ceiling(CScreen.h / zs());
	}

	public static int hw()
	{
		return active ? CCanvas.hw : (int)System.Math.Ceiling(CCanvas.w / zs()) / 2;
	}

	public static int hh()
	{
		return active ? CCanvas.hh : (int)System.Math.Ceiling(CCanvas.h / zs()) / 2;
	}
}
