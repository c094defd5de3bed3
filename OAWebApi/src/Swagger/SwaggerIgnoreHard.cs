/*
 * Hides query parameters from generated Swagger operations when a property of that name carries
 * SwaggerIgnoreAttribute on a type used as an action parameter.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace OAWebAPI.Swagger
{
    /// <summary>
    /// Marker attribute with no members; the filter checks only whether it is present on a
    /// property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SwaggerIgnoreAttribute : Attribute
    {
    }

    public class SwaggerIgnoreQueryOperationFilter : IOperationFilter
    {
        /// <summary>
        /// Names match case-insensitively, and every operation parameter of that name is dropped,
        /// whatever its location. Only the top-level properties of each parameter type are
        /// searched.
        /// </summary>
        public void Apply(OpenApiOperation operation, OperationFilterContext context)
        {
            if (operation.Parameters == null)
                return;

            // Βρες όλα τα properties που έχουν [SwaggerIgnore] σε όλα τα [FromQuery] params
            var ignoredQueryParams = context.MethodInfo
                .GetParameters()
                .SelectMany(p => p.ParameterType.GetProperties())
                .Where(prop => prop.GetCustomAttribute<SwaggerIgnoreAttribute>() != null)
                .Select(prop => prop.Name)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            // Καθάρισε τυχόν query params που ταιριάζουν
            operation.Parameters = operation.Parameters
                .Where(p => !ignoredQueryParams.Contains(p.Name))
                .ToList();
        }
    }
}
