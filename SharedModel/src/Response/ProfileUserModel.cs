using System;
using Newtonsoft.Json;

namespace SharedModel.Response
{
	/// <summary>
	/// Profile user model.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class ProfileUserModel : BaseResponse
	{
		/// <summary>
		/// Gets or sets the first name.
		/// </summary>
		/// <value>The first name.</value>
		[JsonProperty]
		public string FirstName{ get; set; }

		/// <summary>
		/// Gets or sets the middle name.
		/// </summary>
		/// <value>The middle name.</value>
		[JsonProperty]
		public string MiddleName{ get; set; }

		/// <summary>
		/// Gets or sets the last name.
		/// </summary>
		/// <value>The last name.</value>
		[JsonProperty]
		public string LastName{ get; set; }

		/// <summary>
		/// Gets or sets the city.
		/// </summary>
		/// <value>The city.</value>
		[JsonProperty]
		public string City{ get; set; }

		/// <summary>
		/// Gets or sets the country identifier.
		/// </summary>
		/// <value>The country identifier.</value>
		[JsonProperty]
		public int CountryID{ get; set; }

		/// <summary>
		/// Gets or sets the date of birth.
		/// </summary>
		/// <value>The date of birth.</value>
		[JsonProperty]
		public DateTime DateOfBirth{ get; set; }

		/// <summary>
		/// Gets or sets the education.
		/// </summary>
		/// <value>The education.</value>
		[JsonProperty]
		public string Education{ get; set; }

		/// <summary>
		/// Gets or sets the gender.
		/// </summary>
		/// <value>The gender.</value>
		[JsonProperty]
		public string Gender{ get; set; }

		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		/// <value>The height.</value>
		[JsonProperty]
		public decimal Height{ get; set; }

		/// <summary>
		/// Gets or sets the weight.
		/// </summary>
		/// <value>The weight.</value>
		[JsonProperty]
		public decimal Weight{ get; set; }

		/// <summary>
		/// Gets or sets the login I.
		/// </summary>
		/// <value>The login I.</value>
		[JsonProperty]
		public string LoginID{ get; set; }

		/// <summary>
		/// Gets or sets the profile picture.
		/// </summary>
		/// <value>The profile picture.</value>
		[JsonProperty]
		public byte[] ProfilePicture{ get; set; }

		/// <summary>
		/// Gets or sets the profile picture extension.
		/// Used Only While Editing or Changing the Profile Picture
		/// </summary>
		/// <value>The profile picture extension.</value>
		[JsonIgnore]
		public string ProfilePictureExtension { 
			// JsonIgnore keeps the extension on the client; it is never sent with the profile.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this
		/// <see cref="T:SharedModel.Response.ProfileUserModel"/> profile picture
		/// changed.
		/// This will be false for every User Edit.
		/// If the changes are made to the Profile Picture then we can set the
		/// variable to true else false always.
		/// And only when it is true we will be updating the image in the database else
		/// we will be ignoring it.
		/// </summary>
		/// <value><c>true</c> if profile picture changed; otherwise, <c>false</c>.</value>
		[JsonProperty]
		public bool ProfilePictureChanged {
			// Serialized with the request so the service can tell an unchanged picture from a new
			// one. It defaults to false, so the ProfilePicture bytes are ignored unless this is
			// set.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the interests.
		/// </summary>
		/// <value>The interests.</value>
		[JsonProperty]
		public string Interests{ get; set; }
	}
}
