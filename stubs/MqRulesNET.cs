// Stand-in for the Census library MqRulesNET: ImportManager only uses this type for a field.
namespace MqRulesNET
{
    public class CMqRuleCollection
    {
    }
}
