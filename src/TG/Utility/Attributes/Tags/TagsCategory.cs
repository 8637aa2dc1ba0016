/*
 * Plain enum of ten category names, valued 0 to 9 in declaration order.
 */
namespace Tortetia.TG.Utility.Attributes.Tags {
    public enum TagsCategory {
        Trial,
        Situation,
        Location,
        Story,
        Item,
        Flag,
        Context,
        StoryIcon,
        EnemyType,
        Skill
    }
}
