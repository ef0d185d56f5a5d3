/**
Sprite wrapper stored in SmallImage's slot arrays.
*/
public class Small {
    public Image img;

    public int id;

    // Advanced in paint every 1500 game ticks while away from the game screen.
    public int timePaint;

    // Set to timePaint in paint and advanced by update while away from the game screen.
    public int timeUpdate;

    public Small(Image img, int id) {
        this.img = img;
        this.id = id;
        timePaint = 0;
        timeUpdate = 0;
    }

    public void paint(mGraphics g, int transform, float x, float y, int anchor, bool isClip) {
        g.drawRegion(img, 0, 0, mGraphics.getImageWidth(img), mGraphics.getImageHeight(img), transform, x, y, anchor, isClip);
        // The image is always drawn. Counting only happens away from the game screen, on ticks
        // divisible by 1500.
        if (CCanvas.curScr != CCanvas.gameScr && CCanvas.gameTick % 1500 == 0) {
            timePaint++;
            // Resetting here makes timeUpdate minus timePaint count the updates since the last
            // counted paint.
            timeUpdate = timePaint;
        }
    }

    public void update() {
        if (CCanvas.curScr != CCanvas.gameScr) {
            timeUpdate++;
        }
    }
}
