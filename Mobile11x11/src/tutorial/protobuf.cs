/*
 * Declares protobuf-net message contracts. A Person has a required name and id, an optional email
 * and a repeated list of phone numbers. Each phone number has a required number and an optional
 * type. An AddressBook holds repeated Persons. The numbers in the ProtoMember attributes identify
 * fields on the wire, not the property names, so renaming a property keeps data compatible but
 * renumbering does not. Each class also keeps an extension object through protobuf-net's
 * Extensible helper, so fields unknown to these contracts can be held when a message is read.
 */
namespace tutorial {

  [global::ProtoBuf.ProtoContractAttribute(Name=@"Person")]
  [global::System.Serializable]
  public class Person : global::ProtoBuf.IExtensible {
    private string _name;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get {return _name;}
      set {_name = value;}
    }

    private int _id;
    /// <summary>
    /// TwosComplement writes id as a plain varint, so a negative id takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get {return _id;}
      set {_id = value;}
    }

    /// <summary>
    /// The initializer and the DefaultValue attribute agree on an empty string, so an unset email
    /// counts as the default and is left out when the message is written.
    /// </summary>
    private string _email = "";
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"email", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string email
    {
      get {return _email;}
      set {_email = value;}
    }

    /// <summary>
    /// This is a read-only list with a getter only. Deserialization and callers add phones to this
    /// same list rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PhoneNumber> _phone = new global::System.Collections.Generic.List<PhoneNumber>();
    [global::ProtoBuf.ProtoMemberAttribute(4, Name=@"phone", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PhoneNumber> phone
    {
      get {return _phone;}
    }

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation. The extension store is created lazily, and only when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    [global::ProtoBuf.ProtoContractAttribute(Name=@"PhoneNumber")]
    [global::System.Serializable]
    public class PhoneNumber : global::ProtoBuf.IExtensible {
      private string _number;
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string number
      {
        get {return _number;}
        set {_number = value;}
      }

      /// <summary>
      /// The field initializer and DefaultValue both give HOME. A missing type therefore reads as
      /// HOME, and a HOME value is not written.
      /// </summary>
      private Person.PhoneType _type = global::tutorial.Person.PhoneType.HOME;
      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(global::tutorial.Person.PhoneType.HOME)]
      public Person.PhoneType type
      {
        get {return _type;}
        set {_type = value;}
      }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::ProtoBuf.ProtoContractAttribute(Name=@"PhoneType")]
    public enum PhoneType
    {
            
      /// <summary>
      /// Members are matched on the wire by these Value numbers, so reordering the members is
      /// harmless but changing a value breaks existing data.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"MOBILE", Value=0)]
      MOBILE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"HOME", Value=1)]
      HOME = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"WORK", Value=2)]
      WORK = 2
    }
  
  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"AddressBook")]
  [global::System.Serializable]
  public class AddressBook : global::ProtoBuf.IExtensible {
    /// <summary>
    /// People are kept in the order they were added or read, using the same read-only list pattern
    /// as Person.phone.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Person> _person = new global::System.Collections.Generic.List<Person>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"person", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Person> person
    {
      get {return _person;}
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
