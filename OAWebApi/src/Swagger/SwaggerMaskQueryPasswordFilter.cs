using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace OAWebAPI.Swagger
{
    /// <summary>
    /// Marks query parameters whose name contains "password" in any case, such as
    /// DatabaseUserPassword, with the password format.
    /// </summary>
    public class SwaggerMaskQueryPasswordFilter : IOperationFilter
    {
        public void Apply(OpenApiOperation operation, OperationFilterContext context)
        {
            if (operation.Parameters == null)
                return;

            foreach (var param in operation.Parameters)
            {
                // Αν είναι query param και το όνομα περιέχει "password"
                if (
                    param.In == ParameterLocation.Query &&
                    param.Name.ToLower().Contains("password")
                )
                {
                    // Assumes every such parameter has a Schema; the password format only changes
                    // how the documentation shows the field.
                    param.Schema.Format = "password"; // Αυτό είναι το "αφύπνισμα" για το UI και μερικούς generators να το φαν σαν password field
                }
            }
        }
    }
}
