/*
 * Contract for loading a repository's contents and storing them back.
 */
namespace Quavito.Eva.Gui.Settings {
  public interface IStorageStrategy {
    void Load(IRepository repository);
    void Store(IRepository repository);
  }
}
