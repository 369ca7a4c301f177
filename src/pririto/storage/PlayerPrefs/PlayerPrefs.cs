// pririto.storage.PlayerPrefs: imported by the game's files; none of its types is used.
namespace pririto.storage.PlayerPrefs
{
}
