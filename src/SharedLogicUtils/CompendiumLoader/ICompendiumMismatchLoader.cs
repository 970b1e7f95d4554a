/*
 * Declares an async load step for a mismatch dictionary and a Try-style lookup of
 * CompendiumMismatchItem by guid string.
 */
using System.Threading.Tasks;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.CompendiumLoader
{
    public interface ICompendiumMismatchLoader
    {
        Task LoadMismatchDictionaryIfNecessary();
        bool TryGetValue(string badGuid, out CompendiumMismatchItem compendiumMismatchItem);
    }
}
