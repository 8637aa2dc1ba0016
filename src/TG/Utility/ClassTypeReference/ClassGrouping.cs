/*
 * Plain enum of four grouping modes, with None as 0.
 */
namespace Tortetia.TG.Utility.ClassTypeReference {
    public enum ClassGrouping {
        None,
        ByNamespace,
        ByNamespaceFlat,
        ByAddComponentMenu
    }
}
