using VelmeTro.Framework.DisplayEngine.Extensions;
using Microsoft.DirectX;

namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// Used to transfer coordinates between various coordinate systems through affine transformations. The provided coordinates are transformed in place.
    /// <para>
    /// In addition to the coordinate functions is also provides point and vector transformations. Only vector.w == 1.0f is happily processed.
    /// </para>
    /// <para>
    /// Both DisplayTransform, ModelTransform and WorldTransform are mutable but changes these will immediately change the internal logical/model/world.
    /// </para>
    /// </summary>
    public class CoordinateTransforms
    {
        private Matrix displayTransform;
        private Matrix modelTransform;
        private Matrix worldTransform;

        /// <summary>
        /// Identity for all three makes every mapping an identity until a transform is set.
        /// </summary>
        public CoordinateTransforms()
        {
            DisplayTransform = Matrix.Identity;
            ModelTransform = Matrix.Identity;
            WorldTransform = Matrix.Identity;
        }

        public CoordinateTransforms(Matrix displayTransform, Matrix modelTransform, Matrix worldTransform)
        {
            // Set through the properties so each inverse is computed along with its matrix.
            DisplayTransform = displayTransform;
            ModelTransform = modelTransform;
            WorldTransform = worldTransform;
        }

        /// <summary>
        /// Gets the read-only matrix which takes you from the first coordinate system given in the call to the second.
        /// Note that complex transforms currently can't be calculated in all cases. A blind third coordinate system is accepted, but this is ignored when
        /// determining the coordinate system to use.
        /// <para>
        /// ModelMapped and DisplayMappped coordinate systems are treated as Model and Display by this function and vice versa.
        /// </para>
        /// </summary>
        /// <param name="from">From which coordinate system we want to map. Can be [ModelMapped, Model, DisplayMapped, Display, Logical, World].</param>
        /// <param name="to">To which coordinate system we want to map. Can be [ModelMapped, Model, DisplayMapped, Display, Logical, World].</param>
        /// <returns>A read-only Matrix capable of transforming the first coordinate system into the second coordinate system.</returns>
        public Matrix GetTransformationMatrix(CoordinateSystems from, CoordinateSystems to)
        {
            // Mapped variants reduce to their plain system here, so Display and DisplayMapped give
            // the same matrix.
            CoordinateSystems fromSingle = from.ToAbsolute();
            switch (fromSingle)
            {
                case CoordinateSystems.Display:
                    CoordinateSystems toSingleFromDisplay = to.ToAbsolute();
                    switch (toSingleFromDisplay)
                    {
                        case CoordinateSystems.Logical:
                            return InverseDisplayTransform;
                        case CoordinateSystems.Model:
                            // Row-vector convention: the first matrix applies first, so this maps
                            // display to logical and then logical to model.
                            return Matrix.Multiply(InverseDisplayTransform, ModelTransform);
                        case CoordinateSystems.World:
                            // Display to model, then model to world.
                            return Matrix.Multiply(GetTransformationMatrix(CoordinateSystems.Display, CoordinateSystems.Model), WorldTransform); // Transform us into model space before we go to world
                    }
                    // Pairs not listed, including a system to itself, fall through to identity.
                    break;
                case CoordinateSystems.Logical:
                    CoordinateSystems toSingleFromLogical = to.ToAbsolute();
                    switch (toSingleFromLogical)
                    {
                        case CoordinateSystems.Display:
                            return DisplayTransform;
                        case CoordinateSystems.Model:
                            return ModelTransform;
                        case CoordinateSystems.World:
                            return Matrix.Multiply(ModelTransform, WorldTransform);
                    }
                    break;
                case CoordinateSystems.Model:
                    CoordinateSystems toSingleFromModel = to.ToAbsolute();
                    switch (toSingleFromModel)
                    {
                        case CoordinateSystems.Display:
                            // Model back to logical through the inverse, then out to display.
                            return Matrix.Multiply(InverseModelTransform, DisplayTransform);
                        case CoordinateSystems.Logical:
                            return InverseModelTransform;
                        case CoordinateSystems.World:
                            return WorldTransform;
                    }
                    break;
                case CoordinateSystems.World:
                    CoordinateSystems toSingleFromWorld = to.ToAbsolute();
                    switch (toSingleFromWorld)
                    {
                        case CoordinateSystems.Display:
                            // World to logical, then logical to display.
                            return Matrix.Multiply(GetTransformationMatrix(CoordinateSystems.World, CoordinateSystems.Logical), DisplayTransform);   // Transform us into logical space before we go to display
                        case CoordinateSystems.Logical:
                            // Undoes world first, then model, the reverse of logical to world.
                            return Matrix.Multiply(InverseWorldTransform, InverseModelTransform);
                        case CoordinateSystems.Model:
                            return InverseWorldTransform;
                    }
                    break;
            }

            // If nothing is found, at least return the dimensionless
            return Matrix.Identity;
        }

        /// <summary>
        /// Gets or sets the display transform. Note that setting this will immediately change the internal logical/model/world and vice versa.
        /// </summary>
        public Matrix DisplayTransform
        {
            get { return displayTransform; }
            set
            {
                displayTransform = value;
                // Inverses are cached on every set so the reverse mappings cost no inversion at
                // use; a singular matrix has no true inverse, so its reverse mappings are not
                // meaningful.
                InverseDisplayTransform = Matrix.Invert(displayTransform);
            }
        }

        private Matrix InverseDisplayTransform { get; set; }

        /// <summary>
        /// Gets or sets the model transform. Note that setting this will immediately change the internal display/world and vice versa.
        /// </summary>
        public Matrix ModelTransform
        {
            get { return modelTransform; }
            set
            {
                modelTransform = value;
                InverseModelTransform = Matrix.Invert(modelTransform);
            }
        }

        private Matrix InverseModelTransform { get; set; }

        /// <summary>
        /// Gets or sets the world transform. Note that setting this will immediately change the internal logical/display and vice versa.
        /// </summary>
        public Matrix WorldTransform
        {
            get { return worldTransform; }
            set
            {
                worldTransform = value;
                InverseWorldTransform = Matrix.Invert(worldTransform);
            }
        }

        private Matrix InverseWorldTransform { get; set; }

        /// <summary>
        /// Transforms in place the specified logical point into a display point
        /// </summary>
        /// <param name="logicalPoint">Point in the logical space. You may use logicalPoint.w = 1.0 for the point transformation.</param>
        public void LogicalToDisplay(ref Vector3 logicalPoint)
        {
            // TransformCoordinate treats the vector as a point with w of 1 and divides by the
            // resulting w.
            logicalPoint.TransformCoordinate(displayTransform);
        }

        /// <summary>
        /// Transforms in place the specified display point into a logical point
        /// </summary>
        /// <param name="displayPoint">Display space point</param>
        public void DisplayToLogical(ref Vector3 displayPoint)
        {
            displayPoint.TransformCoordinate(InverseDisplayTransform);
        }

        /// <summary>
        /// Transforms in place the specified logical point into a model point
        /// </summary>
        /// <param name="logicalPoint">Point in the logical space. You may use logicalPoint.w = 1.0 for the point transformation.</param>
        public void LogicalToModel(ref Vector3 logicalPoint)
        {
            logicalPoint.TransformCoordinate(modelTransform);
        }

        /// <summary>
        /// Transforms in place the specified model point into a logical point
        /// </summary>
        /// <param name="modelPoint">Model space point</param>
        public void ModelToLogical(ref Vector3 modelPoint)
        {
            modelPoint.TransformCoordinate(InverseModelTransform);
        }

        /// <summary>
        /// Transforms in place the specified model point into a world point
        /// </summary>
        /// <param name="physicalPoint">A model space point. You may use physicalPoint.w = 1.0 for the point transformation.</param>
        public void ModelToWorld(ref Vector3 physicalPoint)
        {
            physicalPoint.TransformCoordinate(worldTransform);
        }

        /// <summary>
        /// Transforms in place the specified world point into a model point
        /// </summary>
        /// <param name="worldPoint">Point in the physical space</param>
        public void WorldToModel(ref Vector3 worldPoint)
        {
            worldPoint.TransformCoordinate(InverseWorldTransform);
        }
    }
}
