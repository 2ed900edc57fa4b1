// Stand-in for the CMF character-movement asset: Enemy and Red_Sword_Enemy name its namespace and
// use nothing in it.
namespace CMF { }
