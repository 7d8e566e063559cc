/*
 * Maintains four parallel user-defined-field tables (User1 to User4) and a user cross-reference
 * table through POST and DELETE routes. Each POST upserts by ID: it loads the existing record or
 * creates one, copies every model field and saves. Each DELETE loads by route ID, marks the record
 * deleted and saves, returning 200 even when nothing matched. Cross-reference type IDs default to
 * 1 for the from side and 2 for the to side when omitted.
 */
using System.Web.Http;
using CMRestAPI.Filters.Solvelin;
using CMRestAPI.Models.Solvelin;
using CMRestBase;
using Swashbuckle.Examples;
using Swashbuckle.Swagger.Annotations;
using ValviVik.PrireZa.Data;
using Csla.WORMapper;
using Csla;

namespace CMRestAPI.Controllers.Solvelin
{
	[SwaggerOperationFilter(typeof(SolvelinAPIKeyParameter))]
	[SolvelinAuthorization]
	[RoutePrefix ("api/v1")]
	public class UDFController: BaseController
	{
		[Route("solvelin/user1/")]
		[SwaggerRequestExample(typeof(UserDefinedFieldModel), typeof(UserDefinedFieldExampleModel))]
		[HttpPost]
		public IHttpActionResult AddUser1Record(UserDefinedFieldModel udfModel)
		{
			// Fetching by the model's ID first makes the POST an upsert; a missing record is
			// created and given that ID.
			User1 user = User1.Get(udfModel.ID) ?? User1.Create();

			user.Id = udfModel.ID;
			user.Name = udfModel.Name;
			user.UserInactive = udfModel.UserInactive;
			user.UserLocalID = udfModel.UserLocalID;
			user.Comments = udfModel.Comment;
			user.UserSiteID = udfModel.UserSiteID;

			// Every field is overwritten, so omitted model values replace stored ones rather than
			// leaving them unchanged.
			user = user.Save();

			return Ok();
		}

		[Route("solvelin/user1/{userid}")]
		[HttpDelete]
		public IHttpActionResult DeleteUser1Record(string userid)
		{
			User1 user = User1.Get(userid);

			if (user != null)
			{
				// Delete only marks the record; the following Save is what removes it from
				// storage.
				user.Delete();
				user.Save();
			}

			// A missing user still returns Ok, so repeating the delete has no further effect.
			return Ok();
		}

		[Route("solvelin/user2/")]
		[SwaggerRequestExample(typeof(UserDefinedFieldModel), typeof(UserDefinedFieldExampleModel))]
		[HttpPost]
		public IHttpActionResult AddUser2Record(UserDefinedFieldModel udfModel)
		{
			User2 user = User2.Get(udfModel.ID) ?? User2.Create();
			user.Id = udfModel.ID;
			user.Name = udfModel.Name;
			user.UserInactive = udfModel.UserInactive;
			user.UserLocalID = udfModel.UserLocalID;
			user.Comments = udfModel.Comment;
			user.UserSiteID = udfModel.UserSiteID;

			user = user.Save();

			return Ok();
		}

		[Route("solvelin/user2/{userid}")]
		[HttpDelete]
		public IHttpActionResult DeleteUser2Record(string userid)
		{
			User2 user = User2.Get(userid);

			if (user != null)
			{
				user.Delete();
				user.Save();
			}

			return Ok();
		}

		[Route("solvelin/user3/")]
		[SwaggerRequestExample(typeof(UserDefinedFieldModel), typeof(UserDefinedFieldExampleModel))]
		[HttpPost]
		public IHttpActionResult AddUser3Record(UserDefinedFieldModel udfModel)
		{
			User3 user = User3.Get(udfModel.ID) ?? User3.Create();

			user.Id = udfModel.ID;
			user.Name = udfModel.Name;
			user.UserInactive = udfModel.UserInactive;
			user.UserLocalID = udfModel.UserLocalID;
			user.Comments = udfModel.Comment;
			user.UserSiteID = udfModel.UserSiteID;

			user = user.Save();

			return Ok();
		}

		[Route("solvelin/user3/{userid}")]
		[HttpDelete]
		public IHttpActionResult DeleteUser3Record(string userid)
		{
			User3 user = User3.Get(userid);

			if (user != null)
			{
				user.Delete();
				user.Save();
			}

			return Ok();
		}

		[Route("solvelin/user4/")]
		[SwaggerRequestExample(typeof(UserDefinedFieldModel), typeof(UserDefinedFieldExampleModel))]
		[HttpPost]
		public IHttpActionResult AddUser4Record(UserDefinedFieldModel udfModel)
		{
			User4 user = User4.Get(udfModel.ID) ?? User4.Create();

			user.Id = udfModel.ID;
			user.Name = udfModel.Name;
			user.UserInactive = udfModel.UserInactive;
			user.UserLocalID = udfModel.UserLocalID;
			user.Comments = udfModel.Comment;
			user.UserSiteID = udfModel.UserSiteID;

			user = user.Save();

			return Ok();
		}

		[Route("solvelin/user4/{userid}")]
		[HttpDelete]
		public IHttpActionResult DeleteUser4Record(string userid)
		{
			User4 user = User4.Get(userid);

			if (user != null)
			{
				user.Delete();
				user.Save();
			}

			return Ok();
		}

		[Route("solvelin/userxref/")]
		[HttpPost]
		public IHttpActionResult AddUserXref(UserXrefModel xrefModel)
		{
			// Always creates a new cross-reference without looking for an existing one with the
			// same values.
			UserXRef xref = UserXRef.Create();
			xref.FromID = xrefModel.FromID;
			xref.FromIDType = xrefModel.FromIDType ?? (byte)1;
			xref.ToID = xrefModel.ToID;
			xref.ToIDType = xrefModel.ToIDType ?? (byte)2;

			xref.Save();

			return Ok();
		}

		[Route("solvelin/userxref/")]
		[HttpDelete]
		public IHttpActionResult DeleteUserXref(UserXrefModel xrefModel)
		{
			// Uses the same default types as the add route, so a delete without types finds a
			// record added without types; only the first match is removed.
			UserXRef xref = UserXRef.GetFirst("FromID={0} AND ToID={1} AND FromIDType={2} AND ToIDType={3}", string.Empty, xrefModel.FromID, xrefModel.ToID, xrefModel.FromIDType ?? (byte)1, xrefModel.ToIDType ?? (byte)2);

			if (xref != null)
			{
				xref.Delete();
				xref.Save();
			}

			return Ok();
		}
	}
}
