// pririto.core: imported by the game's files; none of its types is used.
namespace pririto.core
{
}
