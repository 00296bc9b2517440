// Stand-in for the Firebase Messaging plug-in: LevelGenerator imports the namespace and uses
// nothing from it.
namespace Firebase.Messaging { }
