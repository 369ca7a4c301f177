// pririto.storage.utils: imported by the game's files; none of its types is used.
namespace pririto.storage.utils
{
}
