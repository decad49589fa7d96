/// <summary>
/// A cell of the crossword grid in cell units: x grows to the right, y grows upward.
/// </summary>
public class CharPosition {
    public int x;
    public int y;

    public CharPosition() {
    }

    public CharPosition(int x, int y) {
        this.x = x;
        this.y = y;
    }
}
