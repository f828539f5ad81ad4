/*
 * Pairs a dirtied component with its entity's id, which is read at construction, so
 * component.Entity must already be bound.
 */
namespace Common
{
    public class ComponentDirtyInfo
    {
        public int EntityId;
        public EcComponent Component;

        public ComponentDirtyInfo(EcComponent component)
        {
            EntityId = component.Entity.Id;
            Component = component;
        }
    }

}
