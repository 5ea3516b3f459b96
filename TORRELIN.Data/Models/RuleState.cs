/*
 * Three rule states; Default is 0, so an unset RuleState reads as Default.
 */
namespace TORRELIN.Data.Models
{
    public enum RuleState
    {
        Default,
        InValid,
        Valid
    }
}
