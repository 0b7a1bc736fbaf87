/*
 * Validate takes any object and reports its outcome as a string.
 */
namespace Csrs.Common.Validation
{
    public interface IValidator
    {
        string Validate(object value);
    }   
}
