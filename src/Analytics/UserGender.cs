/*
 * User gender values; None is zero, so it is the default value.
 */
namespace Analytics
{
    public enum UserGender
    {
        None = 0,
        Male = 1,
        Female = 2,
    }
}
