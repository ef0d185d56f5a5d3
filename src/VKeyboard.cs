using System;
using System.Collections.Generic;
using UnityEngine;

// Bàn phím ảo tùy biến, dùng thay TouchScreenKeyboard.
public static class VKeyboard
{
	public static bool show;
	private static TField target;
	private static bool shift;
	private static bool digits;

	// đang giữ ngón trên bàn phím (mới bắt đầu nhấn, chưa nhả)
	private static bool tracking;
	// lần nhả ngón gần nhất (dùng để bỏ qua ngón chạm rơi vào bàn phím giả ngay
	// khi bàn phím vừa xuất hiện, do cùng cử chỉ chạm trước đó)
	private static int lastUpFrame = -1;

	// mã phím đã nhấn (để tô sáng khi nhấn và nhả)
	private static string pressedCode = null;

	private class Key
	{
		public string code;
		public string label;
		public int x;
		public int y;
		public int w;
		public int h;
	}

	private static List<Key> keys = new List<Key>();
	private static readonly string[] alphaRows = new string[] { "qwertyuiop", "asdfghjkl", "zxcvbnm" };
	private static readonly string[] digitRows = new string[] { "1234567890", "!@#$%^&*()", "-_=+.,?" };

	/// <summary>
	/// Row height is CCanvas.h/9, clamped to 20..36. For h=240 that is 26, giving kbHeight 26*4+8 =
	/// 112.
	/// </summary>
	private static int rowH()
	{
		int h = CCanvas.h / 9; // bàn phím chiếm ~44% chiều cao (4 hàng)
		if (h < 20) h = 20;
		if (h > 36) h = 36;
		return h;
	}

	private static int kbHeight()
	{
		return rowH() * 4 + 8;
	}

	private static int kbTop()
	{
		return CCanvas.h - kbHeight();
	}

	public static bool isTarget(TField t)
	{
		return show && target == t;
	}

	public static void open(TField t)
	{
		if (t == null) return;
		if (show && target == t) return;
		shift = false;
		digits = t.getIputType() == TField.INPUT_TYPE_NUMERIC;
		target = t;
		show = true;
		tracking = false;
		pressedCode = null;
	}

	public static void close()
	{
		show = false;
		target = null;
		tracking = false;
		pressedCode = null;
	}

	// đóng bàn phím khi khung nhập mất focus
	public static void update()
	{
		if (show)
		{
			if (target == null || !target.isFocus) close();
		}
	}

	// đẩy khung nhập (đang chỉnh sửa) lên trên, dàn khỏi bàn phím giả;
	// trả về độ lệch để CCanvas vẽ chữ của khung lên đúng vị trí mới
	public static int shiftY()
	{
		if (!show || target == null) return 0;
		int margin = target.y + target.height + 6;
		// Example: kbTop 208, field at y 200 with height 20 gives 226-208 = 18 px. The value is
		// clamped to 0..kbHeight.
		int overlap = margin - kbTop();
		if (overlap < 0) overlap = 0;
		if (overlap > kbHeight()) overlap = kbHeight();
		return overlap;
	}

	private static void addKey(int x, int y, int w, int h, string code, string label)
	{
		Key k = new Key();
		k.code = code;
		k.label = label;
		k.x = x;
		k.y = y;
		k.w = w;
		k.h = h;
		keys.Add(k);
	}

	/// <summary>
	/// Splits the canvas width less 2 px each side in proportion to weights. A null code leaves a
	/// gap of that width with no key. x is kept as a float so rounding does not add up across a
	/// row.
	/// </summary>
	private static void addRow(int row, float[] weights, string[] codes, string[] labels)
	{
		int rh = rowH();
		int yy = kbTop() + 4 + row * rh;
		float total = 0;
		for (int i = 0; i < weights.Length; i++) total += weights[i];
		float pad = 2;
		float avail = CCanvas.w - pad * 2;
		float unit = avail / total;
		float x = pad;
		for (int i = 0; i < weights.Length; i++)
		{
			int x1 = (int)x;
			int x2 = (int)(x + weights[i] * unit);
			if (codes[i] != null)
			{
				addKey(x1, yy, x2 - x1, rh, codes[i], labels[i]);
			}
			x += weights[i] * unit;
		}
	}

	private static void layout()
	{
		keys.Clear();
		string[] rows = digits ? digitRows : alphaRows;

		// hàng 1 (10 phím)
		string r0 = rows[0];
		float[] w0 = new float[r0.Length];
		string[] c0 = new string[r0.Length];
		string[] l0 = new string[r0.Length];
		for (int i = 0; i < r0.Length; i++)
		{
			w0[i] = 1;
			string ch = r0.Substring(i, 1);
			c0[i] = ch;
			l0[i] = (shift && !digits) ? ch.ToUpper() : ch;
		}
		addRow(0, w0, c0, l0);

		// hàng 2 (9 phím, căn giữa)
		string r1 = rows[1];
		int n1 = r1.Length;
		// Only the nine-letter row gets half-width gaps at both ends; the ten-key digit row fills
		// the width.
		bool shortRow = n1 < 10;
		int extra = shortRow ? 2 : 0;
		float[] w1 = new float[n1 + extra];
		string[] c1 = new string[n1 + extra];
		string[] l1 = new string[n1 + extra];
		int off1 = 0;
		if (shortRow)
		{
			// hai nửa phím trống 0.5 đơn vị ở hai bên
			w1[0] = 0.5f;
			c1[0] = null;
			l1[0] = "";
			w1[(n1 + extra) - 1] = 0.5f;
			c1[(n1 + extra) - 1] = null;
			l1[(n1 + extra) - 1] = "";
			off1 = 1;
		}
		for (int i = 0; i < n1; i++)
		{
			w1[off1 + i] = 1;
			string ch = r1.Substring(i, 1);
			c1[off1 + i] = ch;
			l1[off1 + i] = (shift && !digits) ? ch.ToUpper() : ch;
		}
		addRow(1, w1, c1, l1);

		// hàng 3: SHIFT/Aa + 7 ký tự + XOA
		string r2 = rows[2];
		int n2 = r2.Length;
		float[] w2 = new float[n2 + 2];
		string[] c2 = new string[n2 + 2];
		string[] l2 = new string[n2 + 2];
		w2[0] = 1.5f;
		c2[0] = digits ? "MODE" : "SHIFT";
		l2[0] = digits ? "abc" : "Aa";
		for (int i = 0; i < n2; i++)
		{
			w2[1 + i] = 1;
			string ch = r2.Substring(i, 1);
			c2[1 + i] = ch;
			l2[1 + i] = (shift && !digits) ? ch.ToUpper() : ch;
		}
		w2[n2 + 1] = 1.5f;
		c2[n2 + 1] = "DEL";
		l2[n2 + 1] = "Xoa";
		addRow(2, w2, c2, l2);

		// hàng 4: MODE | @ | [space] | . | OK
		float[] w3 = new float[] { 1.5f, 1f, 4.5f, 1f, 2f };
		string[] c3 = new string[] { "MODE", "@", " ", ".", "OK" };
		string[] l3 = new string[] { digits ? "abc" : "123", "@", "", ".", "OK" };
		addRow(3, w3, c3, l3);
	}

	private static string findKey(int x, int y)
	{
		for (int i = 0; i < keys.Count; i++)
		{
			Key k = keys[i];
			if (x >= k.x && x < k.x + k.w && y >= k.y && y < k.y + k.h)
				return k.code;
		}
		return null;
	}

	private static bool inside(int x, int y)
	{
		// Only y is tested, so any touch below kbTop is consumed, even in padding.
		return y >= kbTop();
	}

	public static bool onDown(float fx, float fy)
	{
		// chạm rơi đúng frame vừa nhả ngón trên bàn phím -> bỏ qua
		if (lastUpFrame == Time.frameCount) return true;
		if (!show) return false;
		int x = (int)fx;
		int y = (int)fy;
		if (!inside(x, y)) return false;
		// Keys are rebuilt on every event because their positions depend on canvas size, shift and
		// the current page.
		layout();
		tracking = true;
		pressedCode = findKey(x, y);
		CCanvas.clearAllPointerEvent();
		return true;
	}

	public static bool onMove(float fx, float fy)
	{
		if (!show || !tracking) return false;
		layout();
		pressedCode = findKey((int)fx, (int)fy);
		return true;
	}

	public static bool onUp(float fx, float fy)
	{
		if (!tracking)
		{
			// Swallows an up event arriving in the same frame as a release that was already
			// handled.
			return lastUpFrame == Time.frameCount;
		}
		tracking = false;
		lastUpFrame = Time.frameCount;
		CCanvas.clearAllPointerEvent();
		layout();
		string key = findKey((int)fx, (int)fy);
		string pressed = pressedCode;
		pressedCode = null;
		// A key fires only if the finger is released on the same key it was last over after down
		// or move; a release on a gap or a different key does nothing.
		if (show && key != null && key == pressed)
		{
			act(key);
		}
		return true;
	}

	private static void act(string code)
	{
		if (target == null) return;
		// các thao tác chuyển mode KHÔNG đóng bàn phím (neo đúng vị trí)
		if (code == "SHIFT")
		{
			shift = !shift;
			return;
		}
		if (code == "MODE")
		{
			digits = !digits;
			return;
		}
		if (code == "DEL")
		{
			target.clear();
			return;
		}
		if (code == "OK")
		{
			// The field is kept in a local because close() clears target before focus is dropped
			// and the done action runs.
			TField t = target;
			close();
			t.setFocus(false);
			if (t.cmdDoneAction != null)
				t.cmdDoneAction.performAction();
		}
		else
		{
			char c = code[0];
			if (shift && !digits)
			{
				c = char.ToUpper(c);
				// Shift capitalises one letter and then turns itself off.
				shift = false;
			}
			target.typeChar(c);
		}
	}

	public static void paint(mGraphics g)
	{
		if (!show) return;
		layout();
		// Translation and clip are reset so the keyboard always draws in screen coordinates,
		// whatever the caller set.
		g.translate(-g.getTranslateX(), -g.getTranslateY());
		g.setClip(0, 0, CCanvas.w, CCanvas.h);
		int k = kbTop();
		g.setColor(1316128);
		g.fillRect(0, k, CCanvas.w, kbHeight(), false);
		for (int i = 0; i < keys.Count; i++)
		{
			Key kk = keys[i];
			int c = 3752278;
			if (kk.code == "SHIFT" || kk.code == "MODE" || kk.code == "DEL") c = 2830400;
			if (kk.code == "OK") c = 3126125;
			if (kk.code == "SHIFT" && shift) c = 15246141;
			// The pressed highlight takes priority over every other key colour.
			if (kk.code == pressedCode) c = 6122408;
			g.setColor(c);
			g.fillRect(kk.x + 1, kk.y + 1, kk.w - 2, kk.h - 2, false);
			if (kk.label.Length > 0)
			{
				mFont.tahoma_7b_white.drawString(g, kk.label, kk.x + kk.w / 2, kk.y + kk.h / 2 - 5, 2);
			}
		}
	}
}
