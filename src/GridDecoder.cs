/*
 * Turns selected cells of an integer grid into a string: each point in an order array picks one
 * cell, and each cell value maps to one character. The two static point arrays are the orders
 * RecordStore pairs with its two lookup grids.
 */
using System;
using System.Drawing;

internal sealed class GridDecoder {
    public GridDecoder() { }

    #region Public Fields

    /// <summary>
    /// Points index grid[X, Y], so each coordinate must fall within the grid passed with this
    /// array; every value here lies in 0 to 19.
    /// </summary>
    public static Point[] FirstPointOrder = new Point[] {
            new Point(13, 18), new Point(0, 1), new Point(15, 19),
            new Point(16, 5), new Point(19, 15), new Point(15, 4),
            new Point(3, 14), new Point(2, 10), new Point(15, 3),
            new Point(11, 6), new Point(3, 10), new Point(11, 5),
            new Point(2, 13), new Point(9, 19), new Point(7, 3)
                                         };
    public static Point[] SecondPointOrder = new Point[] {
            new Point(9, 11), new Point(10, 16), new Point(9, 7),
            new Point(3, 5), new Point(9, 16), new Point(17, 13),
            new Point(11, 16), new Point(8, 3), new Point(8, 16),
            new Point(9, 15), new Point(16, 17), new Point(15, 2),
            new Point(19, 9), new Point(15, 7), new Point(14, 3),
            new Point(11, 9)
                                         };

    #endregion Public Fields

    #region Public Methods

    //==========================[ public methods ]============================
    public static string GridToString(int[,] grid, Point[] points) {
        string result = string.Empty;
        // The result has one character per point: 15 for FirstPointOrder and 16 for
        // SecondPointOrder.
        for (int i = 0; i < points.Length; i++) {
            Point point = (Point)points.GetValue(i);
            // Each cell maps to character code (value + 27) / 2 using integer division, so 103
            // gives 130 / 2 = 65, and 104 also gives 65 because the half is dropped.
            int code = Convert.ToInt32((grid[point.X, point.Y] + 27) / 2);
            result = result + (char)code;
        }

        return result;
    }

    #endregion Public Methods
}
