// pririto.events: imported by the game's files; none of its types is used.
namespace pririto.events
{
}
