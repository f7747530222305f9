namespace Assets.Scripts
{
    /// <summary>
    /// Two callbacks reporting whether a parental step succeeded or failed.
    /// </summary>
    public interface IParents
    {
        void OnParentalSuccess();
        void OnParentalFail();
    }
}
