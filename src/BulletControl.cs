public class BulletControl
{
    /// <summary>
    /// The bullet skin tried for one round after an ad; the saved skin stays.
    /// </summary>
    public int tempBulletId;
}
