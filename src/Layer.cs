/// <summary>
/// Routes update, paint and key-press calls to delegates assigned from outside; invoking one that
/// was never set throws.
/// </summary>
public class Layer {
    public ActionUpdate iUpdate;
    public ActionPaint iPaint;
    public ActionKey iKey;

    public void update() {
        iUpdate();
    }

    public void paint(mGraphics g, int x, int y) {
        iPaint(g, x, y);
    }

    public void keyPress(int keyCode) {
        iKey(keyCode);
    }
}
