/*
 * Callback receiving a user id and two sprite name strings.
 */
namespace Demo.Common.Model
{
    public delegate void FinishGetZuanDelegate(uint userId, string SpriteNameZuan, string SpriteNameNian);
}
