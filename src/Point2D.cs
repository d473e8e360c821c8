/// <summary>
/// Mutable integer point. Equals compares x and y when the other object is exactly a Point2D, and
/// falls back to reference equality for any other type.
/// </summary>
public class Point2D {

    private int x;
    private int y;

    /// <summary>
    /// Copies the coordinates, so a later Set on either point leaves the other unchanged.
    /// </summary>
    public Point2D(Point2D from) {
        this.x = from.x;
        this.y = from.y;
    }

    public Point2D() : this(0, 0) {}

    public Point2D(int x, int y) {
        this.x = x;
        this.y = y;
    }

    public void Set(int x, int y) {
        this.x = x;
        this.y = y;
    }

    public void SetX(int x) {
        this.x = x;
    }

    public int GetX() {
        return x;
    }

    public void SetY(int y) {
        this.y = y;
    }

    public int GetY() {
        return y;
    }

    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }
        if (GetType() != obj.GetType()) {
            // Object of another type can never be the same reference, so this returns false.
            return base.Equals(obj);
        }
        Point2D point = obj as Point2D;
        return (x == point.x) && (y == point.y);
    }

}
