namespace CoreData.Net2
{
   /// <summary>
   /// Used to serialize user data.  Each object will be paired with a unique
   /// UserData object.
   /// </summary>
   public class UserData : ObjectUser
   {
      /// <summary>
      /// Field names "name" and "data" become the serialized names of the stored values.
      /// </summary>
      public ObjectString name = new ObjectString ("name");
      public ObjectString data = new ObjectString ("data");

      public UserData (Context context) : base (context) 
      {
      }
   }
}
