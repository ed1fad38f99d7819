/*
 * Tests for the matrix library, the geometry helpers, the AR pose conversion, the object pool, the
 * window stack and the single-instance guard. The first three classes call the library methods
 * directly and compare the results with numbers worked by hand. PoolAndWindowTests derives from
 * EngineTest, so each of its tests starts from a reset Engine. It advances frames with
 * Engine.Frame and Engine.Run, which lets deferred destruction and delayed releases take effect
 * before they are checked.
 */
using System.Collections.Generic;
using Matrix_Calculate;
using SeldeRa.InsightAR;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class MatrixLibraryTests
    {
        /// <summary>
        /// Builds a matrix from values given row by row: M(2, 3, 1, 2, 3, 4, 5, 6) is [1 2 3; 4 5
        /// 6], which the transpose check below relies on.
        /// </summary>
        static CMatrix M(int rows, int cols, params double[] v) => new CMatrix(v, rows, cols);

        [Fact]
        public void InverseProductAndTranspose()
        {
            // Rows [2 0 0; 0 4 0; 1 0 1] have determinant 8, so the inverse exists: [0.5 0 0; 0
            // 0.25 0; -0.5 0 1].
            CMatrix a = M(3, 3, 2, 0, 0, 0, 4, 0, 1, 0, 1);
            CMatrix product = CMatrix_Operations.dot(a, CMatrix_Operations.inv(a));
            double[] identity = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
            // Each entry of a times its inverse is compared with the identity to 9 decimal places,
            // which allows for floating-point rounding.
            for (int i = 0; i < 9; i++) Assert.Equal(identity[i], product.Matrix_Numbers[i], 9);

            // Transposing the 2x3 matrix gives 3 rows, read back row by row as 1 4, 2 5, 3 6.
            CMatrix t = CMatrix_Operations.trans(M(2, 3, 1, 2, 3, 4, 5, 6));
            Assert.Equal(3, t.Matrix_Size_Row);
            Assert.Equal(new double[] { 1, 4, 2, 5, 3, 6 }, t.Matrix_Numbers);
        }

        [Fact]
        public void MismatchedShapesGiveAMatrixThatDoesNotExist()
        {
            // A 2x3 times a 2x2 fails because the inner sizes 3 and 2 differ. The result is a
            // matrix object flagged as not existing that carries the error text, and no exception
            // is thrown.
            CMatrix r = CMatrix_Operations.dot(M(2, 3, 1, 2, 3, 4, 5, 6), M(2, 2, 1, 0, 0, 1));
            Assert.False(r.is_Matrix_Exist());
            Assert.Equal("error of dot: error size of matrix", r.Matrix_Error_Inform);
            // Inversion needs a square matrix, so both the 3x4 and the 2x3 give a non-existent
            // result, while a 1x1 matrix counts as existing.
            Assert.False(CMatrix_Operations.inv(M(3, 4, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12)).is_Matrix_Exist());
            Assert.False(CMatrix_Operations.inv(M(2, 3, 1, 2, 3, 4, 5, 6)).is_Matrix_Exist());
            Assert.True(M(1, 1, 5).is_Matrix_Exist());
        }
    }

    public class MathHelperTests
    {
        [Fact]
        public void GetSideOfBoxAndPoint()
        {
            // The plane is y = 0 with its normal pointing up, so the positive side is y above
            // zero.
            var ground = new Plane(Vector3.up, Vector3.zero);
            Vector3 half = new Vector3(1, 2, 3);
            // The half-extents (1, 2, 3) reach 2 in y either way. Centred at 5 the box covers 3..7
            // (Positive), at 1.5 it covers -0.5..3.5 (Both), and at -2.5 it covers -4.5..-0.5
            // (Negative).
            Assert.Equal(PlaneSideType.Positive, MathHelper.GetSide(ground, new Vector3(0, 5, 0), half));
            Assert.Equal(PlaneSideType.Both, MathHelper.GetSide(ground, new Vector3(0, 1.5f, 0), half));
            Assert.Equal(PlaneSideType.Negative, MathHelper.GetSide(ground, new Vector3(0, -2.5f, 0), half));
            // Without half-extents the point itself is tested: lying on the plane gives No, and
            // 0.1 below it gives Negative.
            Assert.Equal(PlaneSideType.No, MathHelper.GetSide(ground, new Vector3(7, 0, 7)));
            Assert.Equal(PlaneSideType.Negative, MathHelper.GetSide(ground, new Vector3(0, -0.1f, 0)));
        }

        [Fact]
        public void ConvexContainmentKeepsTheRadiusInside()
        {
            // A 10 by 10 square listed counter-clockwise from the origin.
            var square = new List<Vector2> { new Vector2(0, 0), new Vector2(10, 0), new Vector2(10, 10), new Vector2(0, 10) };
            // The centre is 5 from every edge, so a circle of radius 4 fits and radius 6 does not.
            // A point outside fails even with radius 0, and a list of only two vertices yields
            // false for a point near them.
            Assert.True(MathHelper.is_In_Convex(new Vector2(5, 5), 4, square));
            Assert.False(MathHelper.is_In_Convex(new Vector2(5, 5), 6, square));
            Assert.False(MathHelper.is_In_Convex(new Vector2(12, 5), 0, square));
            Assert.False(MathHelper.is_In_Convex(new Vector2(1, 1), 0, square.GetRange(0, 2)));
        }

        [Fact]
        public void MergeBoundsTreatsAnEmptyBoxAsNothing()
        {
            // b spans 0..2 on every axis.
            var b = new Bounds(new Vector3(1, 1, 1), new Vector3(2, 2, 2));
            // The zero-size box at (9, 9, 9) adds nothing, so the merge keeps b's centre instead
            // of stretching towards (9, 9, 9).
            Bounds merged = MathHelper.MergeBounds(new Bounds(new Vector3(9, 9, 9), Vector3.zero), b);
            Assert.Equal(b.center, merged.center);
            // The second box spans 3..5 in x and -1..1 in y and z, so the union runs from (0, -1,
            // -1) to (5, 2, 2).
            merged = MathHelper.MergeBounds(b, new Bounds(new Vector3(4, 0, 0), new Vector3(2, 2, 2)));
            Assert.Equal(new Vector3(0, -1, -1), merged.min);
            Assert.Equal(new Vector3(5, 2, 2), merged.max);
        }
    }

    public class InsightARMatrixUtilityTests
    {
        [Fact]
        public void PoseIsMirroredIntoUnitysFrame()
        {
            // A right-handed pose: a quarter turn about x (y onto z), at (1, 2, 3).
            var m = new Matrix4x4();
            // Matrix4x4 indexes [row, column], so the columns hold the images of the axes. x stays
            // x, y goes to (0, 0, 1), z goes to (0, -1, 0), and the last column is the
            // translation.
            m[0, 0] = 1; m[2, 1] = 1; m[1, 2] = -1; m[3, 3] = 1;
            m[0, 3] = 1; m[1, 3] = 2; m[2, 3] = 3;
            // Only the z of the translation changes sign.
            Assert.Equal(new Vector3(1, 2, -3), InsightARMatrixUtility.GetPosition(m));
            // The check uses Quaternion.Angle rather than equality, because q and -q are the same
            // rotation and float results drift slightly.
            Quaternion q = InsightARMatrixUtility.GetRotation(m);
            // Mirroring across the xy plane turns the rotation about x the other way.
            Assert.True(Quaternion.Angle(Quaternion.Euler(-90, 0, 0), q) < 0.01f);
        }
    }

    public class PoolAndWindowTests : EngineTest
    {
        [Fact]
        public void PoolHandsReleasedObjectsOutAgainAndPrunesDestroyedOnes()
        {
            // The prefab is inactive, and each fetched object is switched on by hand before the
            // active count is checked.
            var prefab = new GameObject("Fish");
            prefab.SetActive(false);
            PreLoadObjectPool pool = PreLoadObjectPool.Instance;
            GameObject a = pool.GetGameObject(prefab, new Vector3(1, 0, 0), Quaternion.identity);
            a.SetActive(true);
            GameObject b = pool.GetGameObject(prefab);
            b.SetActive(true);
            // Two fetches without a release give two separate instances, and a sits under the
            // pool's transform.
            Assert.NotSame(a, b);
            Assert.Same(pool.transform, a.transform.parent);
            Assert.Equal(2, pool.GetActivePooledObjectCount());

            // Releasing a lowers the active count, and a becomes the object handed out next for
            // this prefab, moved to the requested position.
            pool.ReleaseGameObject(a);
            Assert.Equal(1, pool.GetActivePooledObjectCount());
            Assert.Same(a, pool.GetGameObject(prefab, new Vector3(0, 3, 0), Quaternion.identity));
            Assert.Equal(new Vector3(0, 3, 0), a.transform.position);

            // Passing true destroys b, which takes effect only after Engine.Frame. From then on
            // the pool neither counts nor hands out b, so releasing a and fetching again returns
            // a.
            pool.ReleaseGameObject(b, true);
            Engine.Frame();
            Assert.True(b == null);
            Assert.Equal(1, pool.GetActivePooledObjectCount());
            pool.ReleaseGameObject(a);
            GameObject c = pool.GetGameObject(prefab);
            Assert.Same(a, c);

            // The delayed release has not happened after three frames and has switched c off after
            // six.
            pool.DelayReleaseGameObect(c, 0.1f);
            Engine.Run(3);
            Assert.True(c.activeSelf);
            Engine.Run(3);
            Assert.False(c.activeSelf);
        }

        [Fact]
        public void WindowStackShowsPopsAndClears()
        {
            // Push shows the pushed state's window. Popping other, which was never pushed, leaves
            // one entry in the list, and exactly one callback has run by then.
            var manager = new GameObject("Wnd").AddComponent<WndManager>();
            var main = new UIState(new GameObject("Main"));
            var other = new UIState(new GameObject("Other"));
            main.window.SetActive(false);
            int calls = 0;
            manager.Push(main, () => calls++);
            Assert.True(main.window.activeSelf);
            manager.Pop(other, () => calls++);
            Assert.Equal(1, calls);
            Assert.Single(manager.lstStates);
            manager.Push(other);
            // Pop removes main even though other comes after it in the list, and it hides main's
            // window.
            manager.Pop(main, () => calls++);
            Assert.False(main.window.activeSelf);
            Assert.Equal(new[] { other }, manager.lstStates);
            // Clear empties the list but does not hide the window of the remaining state.
            manager.Clear();
            Assert.Empty(manager.lstStates);
            Assert.True(other.window.activeSelf);
        }

        [Fact]
        public void SecondSingletonRemovesItself()
        {
            // Instance is read first so that a pool already exists. The second component's whole
            // GameObject is gone after one frame, while Instance and its object stay unchanged.
            PreLoadObjectPool first = PreLoadObjectPool.Instance;
            var duplicate = new GameObject("Another pool");
            duplicate.AddComponent<PreLoadObjectPool>();
            Engine.Frame();
            Assert.True(duplicate == null);
            Assert.Same(first, PreLoadObjectPool.Instance);
            Assert.True(first.gameObject != null);
        }
    }
}
