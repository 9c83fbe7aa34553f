using GeneXus.Programs;
using Xunit;

// The settings file and the console are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaCoCaracteresNovisiblesTests
{
   [Theory]
   [InlineData("uno\rdos\ntres\r\ncuatro", "unodostrescuatro")]
   [InlineData(" a\tb ", " a\tb ")]
   [InlineData("", "")]
   public void StripsCarriageReturnsAndLineFeedsOnly(string text, string expected)
   {
      new sacocaracteresnovisibles().execute(ref text, out string clean);
      Assert.Equal(expected, clean);
   }
}
