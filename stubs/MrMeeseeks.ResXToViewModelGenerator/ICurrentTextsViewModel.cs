// Stand-in for the ResX-to-view-model source generator, which is not served: the generated texts
// interface, with no members because nothing here reads one.
namespace MrMeeseeks.ResXToViewModelGenerator;

public interface ICurrentTextsViewModel {
}
