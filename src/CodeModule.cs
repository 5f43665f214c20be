/*
 * Derives the library's CodeModule unchanged apart from a public parameterless constructor.
 */
namespace Agilent.B1500.Test.Methods
{
  public class CodeModule : Agilent.B1500.Library.ServiceInterface.CodeModule
  {
    public CodeModule(){}
  }
}
