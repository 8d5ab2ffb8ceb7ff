// Stand-in for the SmartFox 2X client's user and room entities (Sfs2X.Entities), as the server
// stand-in names them in its replies.
namespace Sfs2X.Entities
{
    public class User
    {
        public User(string name) { Name = name; }

        public string Name { get; private set; }

        public override string ToString() { return Name; }
    }

    public class Room
    {
        public Room(string name) { Name = name; }

        public string Name { get; private set; }

        public override string ToString() { return Name; }
    }
}
