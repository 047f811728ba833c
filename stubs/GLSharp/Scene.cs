// Stand-in for the GLSharp library (no registry serves it): a scene drawn on a WinForms control
// through a real OpenGL context from OpenTK. Only the members that wallstat1 calls.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
	/// <summary>A scene that a RenderingControl renders.</summary>
	public abstract class Scene
	{
		public RenderingControl RenderingControl { get; internal set; }
		public RenderingContext Context { get { return RenderingControl.Context; } }

		public virtual void OnClientSizeChanged() { }
		public virtual void OnMouseDown(MouseEventArgs e) { }
		public virtual void OnMouseMove(MouseEventArgs e) { }
		public virtual void OnMouseWheel(MouseEventArgs e) { }
		protected virtual void OnSetToRenderingControl(EventArgs e) { }
		protected virtual void OnPreRemovedFromRenderingControl(EventArgs e) { }
		protected abstract void RenderScene();

		internal void SetTo() { OnSetToRenderingControl(EventArgs.Empty); }
		internal void PreRemove() { OnPreRemovedFromRenderingControl(EventArgs.Empty); }
		internal void Render() { RenderScene(); }
	}

	/// <summary>The GL context of a RenderingControl: a hidden OpenTK window and its context.</summary>
	public class RenderingContext : IDisposable
	{
		readonly OpenTK.NativeWindow window;
		readonly GraphicsContext context;

		internal RenderingContext()
		{
			window = new OpenTK.NativeWindow();
			context = new GraphicsContext(GraphicsMode.Default, window.WindowInfo);
			MakeCurrent();
			context.LoadAll();
			GL.Enable(EnableCap.Normalize);
		}

		public IntPtr HDC { get { return window.WindowInfo.Handle; } }

		public void MakeCurrent() { context.MakeCurrent(window.WindowInfo); }

		public void Dispose()
		{
			context.Dispose();
			window.Dispose();
		}
	}

	/// <summary>Renders its Scene into an offscreen framebuffer and shows the pixels.</summary>
	public class RenderingControl : Control
	{
		Scene scene;
		int framebuffer, colorBuffer, depthBuffer, bufferWidth, bufferHeight;

		public RenderingControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque | ControlStyles.Selectable, true);
		}

		public RenderingContext Context { get; private set; }

		public Scene Scene
		{
			get { return scene; }
			set
			{
				if (scene != null) {
					Context.MakeCurrent();
					scene.PreRemove();
					scene.RenderingControl = null;
				}
				scene = value;
				if (scene == null)
					return;
				if (Context == null)
					Context = new RenderingContext();
				scene.RenderingControl = this;
				Context.MakeCurrent();
				scene.SetTo();
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (scene == null) {
				e.Graphics.Clear(BackColor);
				return;
			}
			int w = Math.Max(ClientSize.Width, 1), h = Math.Max(ClientSize.Height, 1);
			Context.MakeCurrent();
			BindFramebuffer(w, h);
			scene.Render();
			using (Bitmap bmp = new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppRgb)) {
				BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, bmp.PixelFormat);
				GL.PixelStore(PixelStoreParameter.PackAlignment, 4);
				GL.ReadPixels(0, 0, w, h, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
				bmp.UnlockBits(data);
				bmp.RotateFlip(RotateFlipType.RotateNoneFlipY);
				e.Graphics.DrawImageUnscaled(bmp, 0, 0);
			}
		}

		void BindFramebuffer(int w, int h)
		{
			if (framebuffer == 0) {
				GL.Ext.GenFramebuffers(1, out framebuffer);
				GL.Ext.GenRenderbuffers(1, out colorBuffer);
				GL.Ext.GenRenderbuffers(1, out depthBuffer);
			}
			GL.Ext.BindFramebuffer(FramebufferTarget.FramebufferExt, framebuffer);
			if (w == bufferWidth && h == bufferHeight)
				return;
			GL.Ext.BindRenderbuffer(RenderbufferTarget.RenderbufferExt, colorBuffer);
			GL.Ext.RenderbufferStorage(RenderbufferTarget.RenderbufferExt, RenderbufferStorage.Rgba8, w, h);
			GL.Ext.FramebufferRenderbuffer(FramebufferTarget.FramebufferExt, FramebufferAttachment.ColorAttachment0Ext, RenderbufferTarget.RenderbufferExt, colorBuffer);
			GL.Ext.BindRenderbuffer(RenderbufferTarget.RenderbufferExt, depthBuffer);
			GL.Ext.RenderbufferStorage(RenderbufferTarget.RenderbufferExt, RenderbufferStorage.DepthComponent24, w, h);
			GL.Ext.FramebufferRenderbuffer(FramebufferTarget.FramebufferExt, FramebufferAttachment.DepthAttachmentExt, RenderbufferTarget.RenderbufferExt, depthBuffer);
			bufferWidth = w;
			bufferHeight = h;
		}

		protected override void OnClientSizeChanged(EventArgs e)
		{
			base.OnClientSizeChanged(e);
			if (scene == null)
				return;
			Context.MakeCurrent();
			scene.OnClientSizeChanged();
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (scene != null) scene.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (scene != null) scene.OnMouseMove(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (scene != null) scene.OnMouseWheel(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && Context != null) {
				Scene = null;
				Context.Dispose();
				Context = null;
			}
			base.Dispose(disposing);
		}
	}
}
