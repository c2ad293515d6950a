namespace Demo.Buyu.Model
{
    /// <summary>
    /// Screen cells: 4 columns x 2 rows, each 480x540, number = row*4 + column + 1
    /// (FishBase.CalcQuYu). 0 is an unused placeholder.
    /// </summary>
    public enum QuYuScreen
    {
        None = 0,
        QuYu1 = 1,
        QuYu2 = 2,
        QuYu3 = 3,
        QuYu4 = 4,
        QuYu5 = 5,
        QuYu6 = 6,
        QuYu7 = 7,
        QuYu8 = 8,
    }
}
