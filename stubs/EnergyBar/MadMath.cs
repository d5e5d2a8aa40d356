// Stands in for Energy Bar Toolkit's Mad namespace, which three tutorials import but take nothing from.
namespace Mad
{
    public static class MadMath
    {
    }
}
